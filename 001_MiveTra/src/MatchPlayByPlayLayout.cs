/*
 * MatchPlayByPlayLayout adds only an empty constructor, so it behaves as a plain BaseStackLayout.
 */
using Xamarin.Forms;
using MiveTra.Core.Views;
using MiveTra.Core.Models;
using MiveTra.Core.Services;
using MiveTra.Core.Helpers;

namespace MiveTra
{
    public class MatchPlayByPlayLayout : MiveTra.Core.Views.BaseStackLayout
    {
        public MatchPlayByPlayLayout()
        {
        }

    }
}
