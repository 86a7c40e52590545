/*
 * Message types that a view model sends to ask the view for a dialog, an input box, a file picker
 * or a progress display. Each one carries its texts read-only. The receiver answers by setting the
 * writable member (Cancel or Result) on the same instance, and the sender can read it once sending
 * has returned.
 */
using System;

namespace ViewModel.Messenger
{
    public enum ButtonsEnum { Ok, OkCancel, YesNo }

    public enum ImageEnum { Error, Information, Exclamation, Warning }

    /// <summary>Asks the view for a dialog; a receiver that is answered with cancel sets Cancel.</summary>
    public class ShowDialogMessage
    {
        public ShowDialogMessage(string header, string message, ButtonsEnum buttons, ImageEnum image, bool waitForAnswer = false)
        {
            Header = header;
            Message = message;
            Buttons = buttons;
            Image = image;
            WaitForAnswer = waitForAnswer;
        }

        /// <summary>
        /// Also stores a button text and an action; all other values go through the first
        /// constructor.
        /// </summary>
        public ShowDialogMessage(string header, string message, ButtonsEnum buttons, ImageEnum image, bool waitForAnswer, string buttonText, Action buttonAction)
            : this(header, message, buttons, image, waitForAnswer)
        {
            ButtonText = buttonText;
            ButtonAction = buttonAction;
        }

        public string Header { get; }
        public string Message { get; }
        public ButtonsEnum Buttons { get; }
        public ImageEnum Image { get; }
        public bool WaitForAnswer { get; }
        public string ButtonText { get; }
        public Action ButtonAction { get; }
        /// <summary>
        /// Starts false and stays false unless a receiver sets it.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public class ShowInputMessage
    {
        public ShowInputMessage(string header, string message, string defaultValue)
        {
            Header = header;
            Message = message;
            // Result starts as the default value, so a receiver that changes nothing gives back
            // that value as the answer.
            Result = defaultValue;
        }

        public string Header { get; }
        public string Message { get; }
        public string Result { get; set; }
    }

    public class OpenFileDialogMessage
    {
        public OpenFileDialogMessage(string filter, string initialDirectory)
        {
            Filter = filter;
            InitialDirectory = initialDirectory;
        }

        public string Filter { get; }
        public string InitialDirectory { get; }
        /// <summary>
        /// Null until a receiver sets it.
        /// </summary>
        public string Result { get; set; }
    }

    public class OpenProgressMessage
    {
        public OpenProgressMessage(string header, string text)
        {
            Header = header;
            Text = text;
        }

        public string Header { get; }
        public string Text { get; }
    }
}
