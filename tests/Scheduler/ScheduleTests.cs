using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using FileHandler;
using Scheduler;
using Xunit;
using ItemType = Scheduler.Schedule.ScheduleItemType;

namespace Tests.SchedulerTests
{
    public class ScheduleTests
    {
        private static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);

        private static string Kinds(Schedule schedule) => string.Join(",", schedule.ScheduleItems.Select(i => i.GetType().Name));

        [Fact]
        public void ItemsAreAddedMovedAndRemovedWithLoopsKeptInPairs()
        {
            var schedule = new Schedule(false, new Dictionary<int, string> { { 0, "Query" } });
            var changes = new List<SchedulerChangedEventArgs.ChangeAction>();
            schedule.ScheduleChanged += (s, e) => changes.Add(e.SchedulerChangeType);

            schedule.Add(ItemType.Command);
            schedule.Add(ItemType.ForLoop);
            schedule.InsertAfter(ItemType.MemoryBank, 1);
            Assert.Equal("CmdItem,BeginForItem,DcItem,EndForItem", Kinds(schedule));
            schedule.MoveUpTheList(2);
            // A BEGINFOR is never moved below its own ENDFOR.
            schedule.MoveDownTheList(2);
            Assert.Equal("CmdItem,DcItem,BeginForItem,EndForItem", Kinds(schedule));
            schedule.Remove(3);

            Assert.Equal("CmdItem,DcItem", Kinds(schedule));
            Assert.Equal("Query", ((CmdItem)schedule.Items[0]).CmdName);
            Assert.Equal("Added,Added,Added,Raised,Removed", string.Join(",", changes));
        }

        [Fact]
        public void ASavedScheduleLoadsBackWithCommandNamesFromTheCommandTable()
        {
            var schedule = new Schedule(false, new Dictionary<int, string>());
            schedule.ScheduleItems.AddLast(new BeginForItem { MaxCount = 3 });
            schedule.ScheduleItems.AddLast(new CmdItem { CmdId = 7, CmdName = "Old", DataArray = new byte[] { 1, 2 } });
            schedule.ScheduleItems.AddLast(new EndForItem());
            schedule.ScheduleItems.AddLast(new DcItem { ItemType = DcItem.DcItemType.Write, Dc = "MB5", Field = "Level", DataSize = 2, Data = "258" });
            var path = TempFile(".xml");
            var handler = new ScheduleFileHandler(new NonStaticFileAccessor());

            handler.SaveToFile(path, schedule, ScheduleFileHandler.FileExtension.Xml);
            var loaded = handler.Load(path, true, new Dictionary<int, string> { { 7, "Reset" } });

            Assert.Equal("BeginForItem,CmdItem,EndForItem,DcItem", Kinds(loaded));
            Assert.Equal(3, ((BeginForItem)loaded.Items[0]).MaxCount);
            var cmd = (CmdItem)loaded.Items[1];
            Assert.Equal((7, "Reset", "01-02"), (cmd.CmdId, cmd.CmdName, BitConverter.ToString(cmd.DataArray)));
            var dc = (DcItem)loaded.Items[3];
            Assert.Equal("01-02", BitConverter.ToString(dc.DataArray));
            Assert.Equal("Write at: Level, offset 258", dc.ToString());
        }

        [Fact]
        public void AnOldItemListFileIsLoadedAndUpgradedButAnEncryptedFileCannotBeRead()
        {
            var path = TempFile(".xml");
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(List<ScheduleItem>)).Serialize(stream, new List<ScheduleItem> { new BeginForItem { MaxCount = 2 }, new EndForItem() });
            }

            var handler = new ScheduleFileHandler(new NonStaticFileAccessor());
            var loaded = handler.Load(path, false, new Dictionary<int, string>());

            Assert.Equal("BeginForItem,EndForItem", Kinds(loaded));
            Assert.Equal(4, loaded.FileVersion);
            var encrypted = TempFile(".mos");
            File.Copy(path, encrypted);
            Assert.Throws<NotSupportedException>(() => handler.Load(encrypted, false, new Dictionary<int, string>()));
        }
    }
}
