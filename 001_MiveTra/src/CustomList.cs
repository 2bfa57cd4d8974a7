/*
 * Generic list subclass marked Preserve so the linker keeps all its members.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MiveTra
{
    [Preserve(AllMembers = true)]
    public class CustomList<T> : List<T>
    {
        public CustomList()
        {  
        }
       
    }
}
