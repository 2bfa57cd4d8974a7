/*
 * Named, non-generic list type holding StackLayout items; adds no members.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace MiveTra
{
    public class StackLayoutList : List<StackLayout>
    {
        public StackLayoutList()
        {
        }
    }
}
