/*
 * Tests the program through its own start. Each test instance asks ViewModelLocator for the one
 * shared view model and takes the data context, global property, callback and Asterisk server from
 * SimpleIoc.Default, so state carries over between tests. Asterisk events go in through
 * BaseAsteriskCallback.OnEvent, commands are read back from AsteriskServer.Commands, and the URL
 * API is called over HTTP. The expectations assume OwnExtension 201 and a queue 600 in
 * DataContext.json.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using AsteriskService;
using AsteriskService.Services.Contracts.Callback;
using AsteriskService.Services.DTO.Events;
using Communicator.Interfaces;
using Communicator.Services.DTO;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Models;
using ViewModel.Messenger;
using ViewModels;
using ViewModels.Globals;
using ViewModels.Handlers;
using ViewModels.Locator;
using ViewModels.Messages.Main;
using Xunit;

namespace Tests
{
    /// <summary>Through the program's own start: the shared view model and the instances it was built from.</summary>
    public class ViewModelTests
    {
        private static readonly HttpClient client = new HttpClient();
        /// <summary>
        /// The same instance in every test, so the URL API is started only once.
        /// </summary>
        private readonly MainWindowViewModel viewModel = new ViewModelLocator().MainWindowViewModel;
        private readonly IDataContext dataContext = SimpleIoc.Default.GetInstance<IDataContext>();
        private readonly IGlobalProperty globalProperty = SimpleIoc.Default.GetInstance<IGlobalProperty>();
        private readonly BaseAsteriskCallback callback = SimpleIoc.Default.GetInstance<BaseAsteriskCallback>();
        private readonly AsteriskServer asterisk = SimpleIoc.Default.GetInstance<AsteriskServer>();

        public ViewModelTests()
        {
            // Only the history and the selection are reset; queue members and recorded Asterisk
            // commands carry over from earlier tests.
            dataContext.LocalCallHistory.Clear();
            globalProperty.SelectedContact = null;
        }

        private string Get(string path)
        {
            // The view model does not await the start, so Host is read only after the start has
            // finished.
            viewModel.UrlApiStarted.Wait();
            // The operation and query are appended to the base address; the JSON bool comes back
            // as the text true or false.
            return client.GetStringAsync(viewModel.WebServiceHostHandler.Host.BaseAddresses[0] + path).Result;
        }

        [Fact]
        public void AnsweredCallFromAsteriskBecomesOneHistoryEntryWithTheMatchedEmployee()
        {
            var signals = new List<UpdateCallHistorySignalMessage>();
            // Collects the signals sent while the three events run; the Unregister below removes
            // this handler so that later tests do not add to the list.
            Messenger.Default.Register<UpdateCallHistorySignalMessage>(this, signals.Add);
            var start = DateTime.Now;
            // Start, ringing 3 s later and end 40 s later, all on one channel. The expected result
            // is one ANSWERED CDR from 202 to 201 that starts at the StartCall time.
            callback.OnEvent(new CallEvent { Channel = "SIP/201-0000001a", OtherChannel = "SIP/202-00000019", CallType = SpeakingEnum.StartCall, Direction = CallDirection.In, Timestamp = start });
            callback.OnEvent(new CallEvent { Channel = "SIP/201-0000001a", OtherChannel = "SIP/202-00000019", CallType = SpeakingEnum.Ringing, Direction = CallDirection.In, Timestamp = start.AddSeconds(3) });
            callback.OnEvent(new EndEvent { Channel = "SIP/201-0000001a", Direction = CallDirection.In, Number = "201", Extension = "201", Name = "Anna Berger",
                                            OtherNumber = "202", OtherName = "Tom Kraus", CompanyID = 100, Timestamp = start.AddSeconds(40) });
            Messenger.Default.Unregister(this);

            var entry = (CallerHistory)dataContext.LocalCallHistory.Single();
            Assert.Equal(("202", "Tom Kraus", "201", "Anna Berger", "ANSWERED", start), (entry.CDR.From, entry.CDR.FromSubscriber, entry.CDR.To, entry.CDR.ToSubscriber, entry.CDR.Status, entry.Starttime));
            // Same, not Equal: the entry must hold the very contact object from the data context.
            Assert.Same(dataContext.ContactElements.Single(c => c.Name == "Tom Kraus"), entry.ContactElement);
            Assert.True(signals.Single().Update);
        }

        [Fact]
        public void UnansweredIncomingCallIsNoAnswer()
        {
            // No ringing comes before the end, so the expected status is NO ANSWER, from the
            // outside number to 201, with no contact attached.
            callback.OnEvent(new CallEvent { Channel = "SIP/201-0000001c", OtherChannel = "SIP/trunk-0000001b", CallType = SpeakingEnum.StartCall, Direction = CallDirection.In, Timestamp = DateTime.Now });
            callback.OnEvent(new EndEvent { Channel = "SIP/201-0000001c", Direction = CallDirection.In, Extension = "201", OtherNumber = "0301234567", Timestamp = DateTime.Now });

            var entry = (CallerHistory)dataContext.LocalCallHistory.Single();
            Assert.Equal(("0301234567", "201", "NO ANSWER"), (entry.CDR.From, entry.CDR.To, entry.CDR.Status));
            Assert.Null(entry.ContactElement);
        }

        [Fact]
        public void EveryEntryOlderThanTenMinutesIsRemovedAfterAnEndEvent()
        {
            // Entries 30, 20 and 1 minutes old. The bare EndEvent must add no entry of its own and
            // must leave only the 1-minute entry, whose start lies within the last 2 minutes.
            foreach (var minutes in new[] { 30, 20, 1 })
                dataContext.LocalCallHistory.Add(new CallerHistory(new CDR { Starttime = DateTime.Now.AddMinutes(-minutes) }, "202", CallDirection.In, dataContext, true));

            callback.OnEvent(new EndEvent { Channel = "SIP/201-0000001d", Timestamp = DateTime.Now });

            Assert.True(DateTime.Now.AddMinutes(-2) < dataContext.LocalCallHistory.Single().Starttime);
        }

        [Fact]
        public void ShowDialogMessageIsFalseWhenTheReceiverCancels()
        {
            // The receiver cancels only OkCancel dialogs. So the first call must give false, and
            // the second, which uses the overload with a button text and action, must give true.
            Messenger.Default.Register<ShowDialogMessage>(this, message => message.Cancel = message.Buttons == ButtonsEnum.OkCancel);
            var cancelled = MessageHandler.ShowDialogMessage("Delete", "Delete the contact?", ButtonsEnum.OkCancel, ImageEnum.Warning);
            var confirmed = MessageHandler.ShowDialogMessage("Saved", "Saved.", ButtonsEnum.Ok, ImageEnum.Information, "Open", () => { });
            Messenger.Default.Unregister(this);

            Assert.False(cancelled);
            Assert.True(confirmed);
        }

        [Fact]
        public void ShowInputBoxGivesTheReceiversAnswer()
        {
            // Result starts as the default, so appending 7 turns 020 into the expected 0207.
            Messenger.Default.Register<ShowInputMessage>(this, message => message.Result = message.Result + "7");
            var answer = MessageHandler.ShowInputBox("Call", "Number?", "020");
            Messenger.Default.Unregister(this);

            Assert.Equal("0207", answer);
        }

        [Fact]
        public void TranslateReplacesMarkedKeysAndKeepsTheFirstLettersCase()
        {
            // A key between two markers is replaced and the rest of the text kept; a known
            // unmarked text is translated whole; an unknown text comes back unchanged.
            Assert.Equal("Warteschlange 600", StaticTranslations.Instance.Translate("|#DM#|queue|#DM#| 600"));
            Assert.Equal("bitte warten", StaticTranslations.Instance.Translate("please wait"));
            Assert.Equal("Unknown text", StaticTranslations.Instance.Translate("Unknown text"));
        }

        [Fact]
        public void CallNumberOverHttpCallsFromTheOwnExtensionAndRefusesAnEmptyNumber()
        {
            // With own extension 201, number 200 must reach Asterisk as Originate 201 200; an
            // empty number must give false.
            Assert.Equal("true", Get("CallNumber?number=200"));
            Assert.Equal("Originate 201 200", asterisk.Commands.Last());
            Assert.Equal("false", Get("CallNumber?number="));
        }

        [Fact]
        public void UrlApiThatCannotOpenIsDroppedSoALaterStartTriesAgain()
        {
            viewModel.UrlApiStarted.Wait();
            // A second host for the same URL API; its start must fail without throwing and leave
            // Host null.
            var second = new WebServiceHostHandler(globalProperty, SimpleIoc.Default.GetInstance<IGlobalPhoneControl>());
            second.StartHostAsync().Wait(); // the view model's URL API holds the address

            Assert.Null(second.Host);
        }

        [Fact]
        public void QueueInAndQueueOutWorkOnKnownQueuesOnly()
        {
            // Taken before the calls, so QueueOut must remove 202 from this same collection;
            // unknown queue 999 must give false for both operations.
            var members = dataContext.QueueElements.Single(q => q.Name == "600").QueueAgentsGroup.AllMembers;

            Assert.Equal("true", Get("QueueIn?queue=600&extension=203&priority=2"));
            Assert.Equal("QueueAdd 600 203 2", asterisk.Commands.Last());
            Assert.Equal("true", Get("QueueOut?queue=600&extension=202"));
            Assert.DoesNotContain(members, m => m.Extension == "202");
            Assert.Equal("false", Get("QueueIn?queue=999&extension=203&priority=2"));
            Assert.Equal("false", Get("QueueOut?queue=999&extension=201"));
        }

        [Fact]
        public void HangupAndTransferNeedASelectedContact()
        {
            Assert.Equal("false", Get("HangupCall"));
            Assert.Equal("false", Get("Transfer?number=202"));

            var phone = new PhoneElement { Extension = "202" };
            phone.TalkItems.Add(new TalkItem { Channel = "SIP/202-0000001e" });
            // One phone with one talk item: hangup must use that item's channel, and transfer
            // sends Redirect from 201 to the given number.
            globalProperty.SelectedContact = new EmployeeElement { Phones = { phone } };

            Assert.Equal("true", Get("HangupCall"));
            Assert.Equal("Hangup SIP/202-0000001e", asterisk.Commands.Last());
            Assert.Equal("true", Get("Transfer?number=202"));
            Assert.Equal("Redirect 201 202", asterisk.Commands.Last());
        }
    }
}
