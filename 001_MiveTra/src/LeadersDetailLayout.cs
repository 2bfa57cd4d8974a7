/*
 * Empty subclass of BaseStackLayout adding no members of its own.
 */
using MiveTra.Core.Views;
using Xamarin.Forms;

namespace MiveTra
{
	public class LeadersDetailLayout : BaseStackLayout
	{
        public  LeadersDetailLayout()
		{
		}

    }
}
