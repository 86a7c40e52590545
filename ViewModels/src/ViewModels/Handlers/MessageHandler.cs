/*
 * Gives view models static shortcuts that wrap a request in a message object and send it through
 * the MvvmLight default messenger, so they can ask for dialogs, input, file selection, progress
 * views and window or state changes without a reference to the views. Messenger.Default.Send
 * delivers to registered recipients synchronously. The methods that return a value therefore read
 * it back from the same message object right after Send returns, relying on a recipient to fill it
 * in during delivery.
 */
using System;
using ViewModel.ApplicationEvents;
using ViewModel.Messenger;
using ViewModels.Localisations;
using ViewModels.Messages;
using ViewModels.Messages.Main;

namespace ViewModels.Handlers
{
    public class MessageHandler
    {
        /// <summary>
        /// Returns false only when a recipient set Cancel on the message during Send. If no
        /// recipient is registered, the result depends on the message's initial Cancel value.
        /// </summary>
        public static bool ShowDialogMessage(string header, string message, ButtonsEnum buttons, ImageEnum image)
        {
            ShowDialogMessage msg = new ShowDialogMessage(header, message, buttons, image, true);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
            if (msg.Cancel)
                return false;
            return true;
        }

        /// <summary>
        /// Works like the four-argument overload, but also passes an extra button caption and the
        /// action tied to that button.
        /// </summary>
        public static bool ShowDialogMessage(string header, string message, ButtonsEnum buttons, ImageEnum image, string buttonText, Action buttonAction)
        {
            ShowDialogMessage msg = new ShowDialogMessage(header, message, buttons, image, true, buttonText, buttonAction);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
            if (msg.Cancel)
                return false;
            return true;
        }

        /// <summary>
        /// The four error, information, exclamation and warning helpers differ only in the image
        /// they pass; each one uses a single Ok button and ignores any result.
        /// </summary>
        public static void ShowErrorMessage(string header, string message)
        {
            ShowDialogMessage msg = new ShowDialogMessage(header, message, ButtonsEnum.Ok, ImageEnum.Error);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static void ShowInformationMessage(string header, string message)
        {
            ShowDialogMessage msg = new ShowDialogMessage(header, message, ButtonsEnum.Ok, ImageEnum.Information);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static void ShowExplamationMessage(string header, string message)
        {
            ShowDialogMessage msg = new ShowDialogMessage(header, message, ButtonsEnum.Ok, ImageEnum.Exclamation);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static void ShowWarningMessage(string header, string message)
        {
            ShowDialogMessage msg = new ShowDialogMessage(header, message, ButtonsEnum.Ok, ImageEnum.Warning);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static string ShowInputBox(string header, string message, string defaultValue)
        {
            // Result holds whatever a recipient stored during Send, so with no recipient
            // registered it keeps the message's initial value.
            ShowInputMessage msg = new ShowInputMessage(header, message, defaultValue);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
            return msg.Result;
        }

        public static void ChangeStateMessage(Models.State.ParameterState parameterState)
        {
            ChangeStateMessage msg = new ChangeStateMessage(parameterState);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static void ConnectionStatusChange(Models.ConnectionStatusEnum status, string server)
        {
            AsteriskStatusMessage msg = new AsteriskStatusMessage(status, server);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static void SettingsChanged()
        {
            SettingsChangedMessage msg = new SettingsChangedMessage();
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static void UpdateMainElements()
        {
            UpdateMainElementMessage msg = new UpdateMainElementMessage();
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static string OpenFileDialog(string filter, string initialDirectory)
        {
            // Like ShowInputBox, the chosen path comes back in msg.Result, which a recipient sets
            // while Send runs.
            OpenFileDialogMessage msg = new OpenFileDialogMessage(filter, initialDirectory);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
            return msg.Result;
        }

        public static OpenProgressMessage OpenProgressView(string header, string text)
        {
            // Header and text are run through StaticTranslations before sending, so callers pass
            // translation keys, not display text. The message is returned so the caller keeps a
            // handle to the progress view it opened.
            OpenProgressMessage msg = new OpenProgressMessage(StaticTranslations.Instance.Translate(header), StaticTranslations.Instance.Translate(text));
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
            return msg;
        }
        
        public static void SwitchboardSelectedContactChanged()
        {
            SwitchboardSelectedContactMessage msg = new SwitchboardSelectedContactMessage();
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        /// <summary>
        /// These last helpers carry no data; sending the empty message type alone is the signal.
        /// </summary>
        public static void ForceMainWindowInFront()
        {
            ForceMainWindowInFrontMessage msg = new ForceMainWindowInFrontMessage();
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }

        public static void ForceOverviewWindowInFront()
        {
            ForceOverviewWindowInFrontMessage msg = new ForceOverviewWindowInFrontMessage();
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(msg);
        }
    }
}
