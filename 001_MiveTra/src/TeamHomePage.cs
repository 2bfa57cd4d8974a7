/*
 * A tabbed page with a single Roster tab showing the given team's roster.
 */
using MiveTra.Core;
using Xamarin.Forms;

namespace MiveTra
{
    public class TeamHomePage : BaseTabbedPage
    {
        public TeamHomePage(Team item)
        {
            Children.Add(new TeamRosterPage(item) { Title = "Roster", Icon = "tab_teams.png" });
        }
    }
}
