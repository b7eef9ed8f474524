/*
 * Gives plugins access to one RichTextBox and its owning Form, both captured in the constructor
 * and never replaced. Each method reads or writes one editor property (plain text, RTF, selection
 * or selection color), mounts a toolbar near the editor, or shows a message box owned by the form.
 */
using System.Windows.Forms;

namespace Bradalia.Libone.Plugin{
    public class LOPlugInService {

        private RichTextBox editor; 
        private Form parentForm;

        /// <summary>
        /// Neither argument is checked, so a null editor surfaces later as a NullReferenceException
        /// in whichever method first uses it.
        /// </summary>
        public LOPlugInService(RichTextBox editor, Form parentForm) {
            this.editor = editor;
            this.parentForm = parentForm;
        }

        public RichTextBox GetEditor() {
            return(editor);
        }

        public Form GetParentForm() {
            return(parentForm);
        }

        public string GetEditorText() {
            return(editor.Text);
        }

        public string GetEditorRtf() {
            return(editor.Rtf);
        }

        public void SetEditorText(string text) {
            editor.Text = text;
        }

        public void SetEditorRtf(string rtf) {
            editor.Rtf = rtf;
        }

        public string GetSelectedText() {
            return(editor.SelectedText);
        }

        public string GetSelectedRtf() {
            return(editor.SelectedRtf);
        }

        public void SetSelectedText(string text) {
           editor.SelectedText = text;
        }

        public void SetSelectedRtf(string rtf) {
           editor.SelectedRtf = rtf;
        }

        public int GetSelectionStart() {
            return(editor.SelectionStart);
        }

        public int GetSelectionLength() {
            return(editor.SelectionLength);
        }

        /// <summary>
        /// The end is exclusive: with start 4 and length 3 this returns 7, the index just after the
        /// last selected character.
        /// </summary>
        public int GetSelectionEnd() {
            return(editor.SelectionStart + editor.SelectionLength);
        }

        public void SetSelectionStart(int start) {
           editor.SelectionStart = start;
        }

        public void SetSelectionLength(int length) {
           editor.SelectionLength = length;
        }

        public void SetSelectionColor(System.Drawing.Color color) {
           editor.SelectionColor = color;
        }

        public void AddEditorToolbar(ToolStrip toolbar) {
			// The toolbar goes into the editor's grandparent, so this throws if the editor lacks
			// two levels of parent controls.
			editor.Parent.Parent.Controls.Add(toolbar);
		}

        public void Alert(string message, string caption) {
            // Passing the form as owner keeps the dialog above that form.
            MessageBox.Show(parentForm, message, caption);
        }

    }

}
