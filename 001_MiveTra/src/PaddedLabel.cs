/*
 * Label that carries separate left, right, top and bottom padding values as float bindable
 * properties, each starting at 1; nothing in this class applies them to the label's layout.
 */
using Xamarin.Forms;

namespace MiveTra
{
    //Padded Label Class
    public class PaddedLabel : Label
    {
        //Padded Label bindable properties
        private static readonly BindableProperty PaddingLeftProperty = BindableProperty.Create(
            propertyName: "PaddingLeft",
            returnType: typeof(float),
            declaringType: typeof(PaddedLabel),
            defaultValue: 1f);

        /// <summary>
        /// Each BindableProperty is created once per type; the values themselves are stored per
        /// label instance.
        /// </summary>
        private static readonly BindableProperty PaddingRightProperty = BindableProperty.Create(
            propertyName: "PaddingRight",
            returnType: typeof(float),
            declaringType: typeof(PaddedLabel),
            defaultValue: 1f);

        private static readonly BindableProperty PaddingTopProperty = BindableProperty.Create(
            propertyName: "PaddingTop",
            returnType: typeof(float),
            declaringType: typeof(PaddedLabel),
            defaultValue: 1f);

        private static readonly BindableProperty PaddingBottomProperty = BindableProperty.Create(
            propertyName: "PaddingBottom",
            returnType: typeof(float),
            declaringType: typeof(PaddedLabel),
            defaultValue: 1f);


        //Padded Label public get/set variables for the Padded properties
        public float PaddingLeft
        {
            // Returns the stored value, or 1 when it was never set, unboxed as float.
            get { return (float)GetValue(PaddingLeftProperty); }
            // SetValue goes through the bindable-property system, so bindings and change
            // notifications see the new value.
            set { SetValue(PaddingLeftProperty, value); }
        }

        public float PaddingRight
        {
            get { return (float)GetValue(PaddingRightProperty); }
            set { SetValue(PaddingRightProperty, value); }
        }

        public float PaddingTop
        {
            get { return (float)GetValue(PaddingTopProperty); }
            set { SetValue(PaddingTopProperty, value); }
        }

        public float PaddingBottom
        {
            get { return (float)GetValue(PaddingBottomProperty); }
            set { SetValue(PaddingBottomProperty, value); }
        }

        /// <summary>
        /// Adds nothing beyond Label's own constructor.
        /// </summary>
        public PaddedLabel()
        {
        }
       
    }
}
