/*
 * Restricts a TextBox holding a tax ID to digits and dashes in an EIN or SSN shape, both while
 * typing and when pasting, and reformats the text when focus leaves. The typing and paste handlers
 * each build the text that would result from replacing the current selection with the new input,
 * and they reject it when IsValid fails. OnAttached and OnDetaching add and remove the same three
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace QuaveNix.Behaviors
{
    public class TinTextBoxBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.PreviewTextInput += OnPreviewTextInput;
            this.AssociatedObject.LostFocus += OnLostFocus;
            // Pastes do not raise PreviewTextInput, so they need their own check.
            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
        }

        void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (!Utilities.IsFormattedTin(this.AssociatedObject.Text))
            {
                var expr = this.AssociatedObject.GetBindingExpression(TextBox.TextProperty);
                // A source property named OtherEin is formatted by the type inferred from its own
                // text, with "1" as fallback. Every other binding takes the type from the bound
                // object's TinType, which is read at runtime through dynamic and is null when the
                // source is null.
                if (expr.ResolvedSourcePropertyName == "OtherEin")
                    this.AssociatedObject.Text = Utilities.FormatTin(this.AssociatedObject.Text, Utilities.FigureTinType(this.AssociatedObject.Text, "1"));
                else
                    this.AssociatedObject.Text = Utilities.FormatTin(this.AssociatedObject.Text, ((dynamic)expr.ResolvedSource)?.TinType);
            }
        }

        void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                var text = Convert.ToString(e.DataObject.GetData(DataFormats.Text));
                text = this.AssociatedObject.Text.Remove(this.AssociatedObject.SelectionStart,
                    this.AssociatedObject.SelectionLength).Insert(this.AssociatedObject.SelectionStart, text);
                if (!IsValid(text, true))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                // Clipboard data with no text format is refused outright.
                e.CancelCommand();
            }
        }

        void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled stops the character from reaching the box, so a rejected key is
            // dropped. For example, typing "-" after "1234" gives a dash at index 4, which IsValid
            // refuses.
            e.Handled = !IsValid(this.AssociatedObject.Text.Remove(this.AssociatedObject.SelectionStart, 
                this.AssociatedObject.SelectionLength).Insert(this.AssociatedObject.SelectionStart, e.Text), false);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            this.AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
            this.AssociatedObject.LostFocus -= OnLostFocus;
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
        }

        /// <summary>
        /// Accepts partial input as well as complete values: at most nine digits, with dashes only
        /// at index 2 (12-3456789) or at indexes 3 and 6 (123-45-6789). A dash at 3 is refused
        /// after a dash at 2, and a dash at 6 needs one at 3. Empty text passes.
        /// </summary>
        bool IsValid(string newText, bool paste)
        {
            int i = 0;
            for (int x = 0; x < newText.Length; ++x)
            {
                if (char.IsNumber(newText[x]))
                {
                    i++;
                    if (i > 9)
                        return false;
                }
                else if (newText[x] == '-')
                {
                    if (x == 3 && newText[2] == '-')
                        return false;
                    if (x == 6 && newText[3] != '-')
                        return false;
                    if (x != 2 && x != 3 && x != 6)
                        return false;

                }
                else
                {
                    return false;
                }
            }

            return true;
        }
    }
}
