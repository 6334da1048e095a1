using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CalleNia
{
    /// <summary>
    /// Each part is optional. A missing part leaves its field null, and its handler is never
    /// attached.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncrementButton", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_DecrementButton", Type = typeof(RepeatButton))]
    public class ZentevikNumUpDownWpf : TextBox
    {
        #region Public Properties

        /// <summary>
        /// Gets if user has entered some text.
        /// </summary>
        public bool HasText { get => (bool)GetValue(hasTextProperty); private set => SetValue(hasTextPropertyKey, value); }

        /// <summary>
        /// Gets or sets the highest value by which user can increment.
        /// </summary>
        public int Maximum { get => (int)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }

        /// <summary>
        /// Gets or sets the lowest value by which user can decrement.
        /// </summary>
        public int Minimum { get => (int)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        /// <summary>
        /// Maximum defaults to 2 and Minimum to 0, so an unconfigured control accepts only 0 to 2.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum",
            typeof(int),
            typeof(ZentevikNumUpDownWpf),
            new UIPropertyMetadata(2));
        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public int DefaultValue { get => (int)GetValue(DefaultValueProperty); set => SetValue(DefaultValueProperty, value); }
        public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register(
            "DefaultValue",
            typeof(int),
            typeof(ZentevikNumUpDownWpf),
            new UIPropertyMetadata(0));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum",
            typeof(int),
            typeof(ZentevikNumUpDownWpf),
            new UIPropertyMetadata(0));
        #endregion

        #region Constructor

        /// <summary>
        /// The style override makes the theme style keyed by this type apply. The HasText key stays
        /// private, so only this class can set HasText.
        /// </summary>
        static ZentevikNumUpDownWpf()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikNumUpDownWpf), new FrameworkPropertyMetadata(typeof(ZentevikNumUpDownWpf)));
            hasTextPropertyKey = DependencyProperty.RegisterReadOnly("HasText", typeof(bool), typeof(ZentevikNumUpDownWpf), new PropertyMetadata());
            hasTextProperty = hasTextPropertyKey.DependencyProperty;
        }

        #endregion

        #region Variables
        const string TextBox = "PART_TextBox";

        const string IncrementButton = "PART_IncrementButton";

        const string DecrementButton = "PART_DecrementButton";

        private static DependencyPropertyKey hasTextPropertyKey;

        private static DependencyProperty hasTextProperty;

        /// <summary>
        /// Represents hosting TextBox of this control
        /// </summary>
        private TextBox textBox;

        /// <summary>
        /// Represents increment button part of the control.
        /// </summary>
        private RepeatButton incrementButton;

        /// <summary>
        /// Represents decrement button part of this control.
        /// </summary>
        private RepeatButton decrementButton;
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Invoked when a tempate is applied to the control i.e. TextBox and Buttons.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            textBox = GetTemplateChild(TextBox) as TextBox;
            if (textBox != default(TextBox))
            {
                // Subscribing before the text is normalized below sends that assignment through
                // OnTextChanged as well. Numeric text that is out of range is left as it is until
                // the next change.
                textBox.TextChanged += this.OnTextChanged;

                if (IsNotNumeric())
                    textBox.Text = DisplayValue().ToString();
            }

            incrementButton = GetTemplateChild(IncrementButton) as RepeatButton;
            if (incrementButton != default(RepeatButton))
            {
                incrementButton.Click += btn_increment_click;
            }

            decrementButton = GetTemplateChild(DecrementButton) as RepeatButton;
            if (decrementButton != default(RepeatButton))
            {
                decrementButton.Click += btn_decrement_click;
            }
        }

        /// <summary>
        /// Represents value that is to be displayed on the control when the control is initialized
        /// and its text is not numeric.
        /// </summary>
        private int DisplayValue()
        {
            // This clamps DefaultValue into range and writes the result back. With Minimum 0,
            // Maximum 2 and DefaultValue 5, DefaultValue becomes 2. If Minimum exceeds Maximum,
            // Minimum wins.
            if (DefaultValue <= Minimum)
            {
                DefaultValue = Minimum;
                return Minimum;
            }
            if (DefaultValue >= Maximum)
            {
                DefaultValue = Maximum;
                return Maximum;
            }
            return DefaultValue;
        }

        /// <summary>
        /// OnTextChanged will take care of input validation.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            HasText = Text.Length > 0;

            /*
             if there is no data inside textbox (empty textbox),
             OnTextChanged should be able to get out from here.
             */
            if (IsNotNumeric())
            {
                // One stray character clears the whole box. The emptied text raises TextChanged
                // once more, stops here again, and then stays empty.
                textBox.Text = string.Empty;
                return;
            }

            try
            {
                /*
                 Following code is for those values that do not fall in range.
                 when you increment or decrement by button it is not
                 handled this way rather there it is handled by btn_increment_click
                 and btn_decrement_click respectively.
                 */
                int val = Convert.ToInt32(textBox.Text);
                // Each clamp raises TextChanged again with an in-range value, which then passes
                // unchanged. With Minimum 0 and Maximum 2, typing "7" becomes "2".
                if (val < Minimum)
                    textBox.Text = Minimum.ToString();

                if (val > Maximum)
                    textBox.Text = Maximum.ToString();
            }
            catch (OverflowException)
            {
                /*
                When you copy and paste a number from outside, say 49834598473984 which is outside given range..
                 */
                textBox.Text = DefaultValue.ToString();
            }
            catch (FormatException)
            {
                // char.IsNumber also accepts Unicode digits and numeric symbols that
                // Convert.ToInt32 cannot parse, so those inputs end up here. DefaultValue is not
                // re-clamped at this point.
                textBox.Text = DefaultValue.ToString();
            }
        }

        /// <summary>
        /// Checks weather value contained by support TextBox is non-numeric or not.
        /// </summary>
        private bool IsNotNumeric()
        {
            // Null or empty text counts as non-numeric. A minus sign also counts, so a negative
            // value cannot be typed.
            return !string.IsNullOrEmpty(textBox.Text) ? !textBox.Text.All(char.IsNumber) : true;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Task to be done whenever increment button is clicked
        /// </summary>
        private void btn_increment_click(object sender, RoutedEventArgs e)
        {
            if (textBox == null)
                return;
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                try
                {
                    int i = Convert.ToInt32(textBox.Text);
                    // A value at or above Maximum stays at Maximum. A value below Minimum jumps to
                    // Minimum instead of stepping up. With a range of 0 to 2, "1" becomes "2" and
                    // "5" becomes "2".
                    if (i >= Maximum)
                    {
                        i = Maximum;
                    }
                    else
                    {
                        if (i < Minimum)
                        {
                            textBox.Text = Minimum.ToString();
                        }
                        else
                            textBox.Text = Convert.ToString(i + 1);
                    }

                    // i still holds the parsed value, or Maximum, so this pass re-applies the same
                    // bounds. Writing identical text raises no TextChanged.
                    if (i >= Maximum)
                        textBox.Text = Maximum.ToString();
                    else
                    {
                        if (i < Minimum)
                            textBox.Text = Minimum.ToString();
                    }

                }
                catch (OverflowException)
                {
                    textBox.Text = DefaultValue.ToString();
                }
                catch (FormatException)
                {
                    textBox.Text = DefaultValue.ToString();
                }
            }
            else
            {
                // An empty box stays empty, so the button does nothing until a number is entered.
                textBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Task to be done whenever decrement button is clicked
        /// </summary>
        private void btn_decrement_click(object sender, RoutedEventArgs e)
        {
            if (textBox == null)
                return;
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                try
                {
                    int i = Convert.ToInt32(textBox.Text);
                    // This mirrors increment. Above Maximum it jumps to Maximum, and at or below
                    // Minimum it stays at Minimum. With a range of 0 to 2, "0" stays "0".
                    if (i > Maximum)
                    {
                        textBox.Text = Maximum.ToString();
                    }
                    else
                    {
                        if (i <= Minimum)
                        {
                            i = Minimum;
                        }
                        else
                            textBox.Text = Convert.ToString(i - 1);
                    }

                    if (i > Maximum)
                        textBox.Text = Maximum.ToString();
                    else
                    {
                        if (i <= Minimum)
                            textBox.Text = Minimum.ToString();
                    }

                }
                catch (OverflowException)
                {
                    textBox.Text = DefaultValue.ToString();
                }
                catch (FormatException)
                {
                    textBox.Text = DefaultValue.ToString();
                }
            }
            else
            {
                textBox.Text = string.Empty;
            }
        }
        #endregion
    }
}
