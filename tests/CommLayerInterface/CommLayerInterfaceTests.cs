using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using CommLayerInterface;
using NetworkLayout;
using Xunit;

namespace Tests.CommLayerInterfaceTests
{
    public class CommunicationMessageTests
    {
        [Fact]
        public void MessagesSortByScheduleAndTellReadsFromCommands()
        {
            var node = new NetworkNode(ProtocolType.DALI) { Address = new DaliAddress(3) };
            var now = DateTime.Now;
            var read = new CommunicationMessage { Type = MessageType.DataContainerRead, Node = node, DC = 0x100, Addr = 2, ScheduleTime = now.AddSeconds(2) };
            var cmdRead = new CommunicationMessage { Type = MessageType.CmdRead, Node = node, Cmd = new[] { 0xA0 }, ScheduleTime = now };
            var cmdWrite = new CommunicationMessage { Type = MessageType.CmdWrite, Node = node, Cmd = new[] { 0x2A }, ScheduleTime = now.AddSeconds(1) };
            var queue = new List<CommunicationMessage> { read, cmdWrite, cmdRead };

            queue.Sort();

            Assert.Equal(new[] { cmdRead, cmdWrite, read }, queue);
            Assert.True(read.IsReadMessage());
            Assert.False(read.IsCommandMessage());
            Assert.True(cmdRead.IsCommandMessage());
            Assert.True(cmdWrite.IsCommandMessage());
            Assert.True(read.Equals(new CommunicationMessage { Type = MessageType.Read, Node = node, DC = 0x100, Addr = 2 }));
            Assert.False(read.Equals(new CommunicationMessage { Type = MessageType.Write, Node = node, DC = 0x100, Addr = 2 }));
        }

        [Fact]
        public void HandlerResultCodesAndStatusNamesShareTheirValues()
        {
            // The handlers write (Result)0 for a failure and (Result)1 for a success.
            Assert.Equal(Result.Failure, (Result)0);
            Assert.Equal(Result.success, (Result)1);
            Assert.Equal(Result.OK, Result.NoError);
            // Feature scripts queue under many names and only READ, WRITE and RESET are known.
            Assert.Equal(ReadWriteStatus.READ, ReadWriteStatus.Reading);
            Assert.Equal(ReadWriteStatus.WRITE, ReadWriteStatus.Writting);
            Assert.Equal(ReadWriteStatus.RESET, ReadWriteStatus.ClearValueInQueue);
            Assert.Equal(CommType.DALI, CommType.Dali);
            Assert.Equal(InterfaceConnectionStatus.Success, InterfaceConnectionStatus.DEVICE_CONNECTED);
        }
    }

    public class CommunicationSettingTests
    {
        private static CommunicationSetting BuildLiveSettings()
        {
            ItemValue Port(string name) => new ItemValue { Name = name, Value = name };
            ItemValue Interface(string name, params string[] ports) => new ItemValue
            {
                Name = name,
                Value = name,
                ItemType = SettingsType.COMBO,
                Items = new[] { new ItemValue { Name = "Port", Value = string.Empty, ItemType = SettingsType.List, Items = Array.ConvertAll(ports, Port) } }
            };
            var selection = new ItemValue
            {
                Name = "Interface",
                Value = "Selected Interface",
                ItemType = SettingsType.List,
                Items = new[] { Interface("USB A", "COM1", "COM2"), Interface("USB B", "COM3", "COM4") }
            };
            return new CommunicationSetting { Groups = new[] { new SettingsGroup { Name = "Connection", Values = new[] { selection } } } };
        }

        private static CommunicationSetting SaveAndLoad(CommunicationSetting setting)
        {
            var serializer = new XmlSerializer(typeof(CommunicationSetting));
            var writer = new StringWriter();
            serializer.Serialize(writer, setting);
            return (CommunicationSetting)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void SavedChoiceIsReloadedOntoTheLiveItems()
        {
            var saved = BuildLiveSettings();
            var chosenInterface = saved.Groups[0].Values[0].Items[1];
            saved.Groups[0].Values[0].ChosenValue = chosenInterface;
            chosenInterface.Items[0].ChosenValue = chosenInterface.Items[0].Items[1];
            var live = BuildLiveSettings();

            bool failed = live.LoadSettings(SaveAndLoad(saved));

            Assert.False(failed);
            var selection = live.Groups[0].Values[0];
            Assert.Same(selection.Items[1], selection.ChosenValue);
            var portSelection = selection.Items[1].Items[0];
            Assert.Same(portSelection.Items[1], portSelection.ChosenValue);
            Assert.Equal("COM4", portSelection.ChosenValue.Value);
            Assert.Null(live.Groups[0].Values[0].Items[0].Items[0].ChosenValue);
        }

        [Fact]
        public void OtherGroupsAreSkippedAndAShorterLiveGroupReportsAnError()
        {
            var saved = BuildLiveSettings();
            saved.Groups[0].Values[0].ChosenValue = saved.Groups[0].Values[0].Items[0];
            var renamed = BuildLiveSettings();
            renamed.Groups[0].Name = "Other";
            var shorter = BuildLiveSettings();
            shorter.Groups[0].Values = new ItemValue[0];

            Assert.False(renamed.LoadSettings(SaveAndLoad(saved)));
            Assert.Null(renamed.Groups[0].Values[0].ChosenValue);
            Assert.True(shorter.LoadSettings(SaveAndLoad(saved)));
        }

        [Fact]
        public void ASavedListIsSkippedForALiveItemWithoutItems()
        {
            ItemValue Speed(string value) => new ItemValue { Name = value, Value = value };
            var saved = new CommunicationSetting { Groups = new[] { new SettingsGroup { Name = "Connection", Values = new[] { new ItemValue { Name = "Baud", Value = "9600", Items = new[] { Speed("9600"), Speed("19200") } } } } } };
            var live = new CommunicationSetting { Groups = new[] { new SettingsGroup { Name = "Connection", Values = new[] { new ItemValue { Name = "Baud", Value = "4800" } } } } };

            Assert.False(live.LoadSettings(SaveAndLoad(saved)));
            Assert.Equal("9600", live.Groups[0].Values[0].Value);
        }

        [Fact]
        public void GroupsWithoutValuesCompareEqual()
        {
            CommunicationSetting Setting() => new CommunicationSetting { Groups = new[] { new SettingsGroup { Name = "Connection" } } };

            Assert.Equal(Setting(), Setting());
        }

        [Fact]
        public void ItemValuesAndSettingsCompareByContent()
        {
            ItemValue Item(string value) => new ItemValue { Name = "Port", Value = value, ChosenValue = new ItemValue { Name = "COM1", Value = "1" } };
            CommunicationSetting Setting(string value) => new CommunicationSetting { Groups = new[] { new SettingsGroup { Name = "Connection", Values = new[] { Item(value) } } } };

            Assert.True(Item("A").Equals(Item("A")));
            Assert.Equal(Item("A").GetHashCode(), Item("A").GetHashCode());
            Assert.False(Item("A").Equals(Item("B")));
            var other = Item("A");
            other.ChosenValue.Value = "2";
            Assert.False(Item("A").Equals(other));
            Assert.False(Item("A").Equals(null));
            Assert.Equal(Setting("A"), Setting("A"));
            Assert.NotEqual(Setting("A"), Setting("B"));
        }
    }

    public class CommandTableTests
    {
        [Fact]
        public void DaliCommandsCarryTheHandlersTable()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Rows.Add(0x2A);

            var commands = new DaliCommands(table);

            Assert.Same(table, commands.CommandsTable);
            Assert.NotNull(commands.LightControl);
            Assert.NotNull(commands.ControlDevice);
            Assert.Equal(0, new DaliCommands().CommandsTable.Rows.Count);
        }
    }

    public class EventPayloadTests
    {
        [Fact]
        public void InitializationResultKeepsResultInStepWithItsStatus()
        {
            StatusEventArgs args = new InitializeFinalizeStatusEventArgs(StatusResultValue.UnsetDirtyBytes, new List<ushort> { 0x100 });

            var welvilor = args as WelvilorInitializeEventArgs;
            Assert.NotNull(welvilor);
            Assert.Null(welvilor.FeatureResult);
            Assert.False(args.Result);

            ((InitializeFinalizeStatusEventArgs)args).StatusResult = StatusResultValue.Success;

            Assert.True(args.Result);
        }
    }
}
