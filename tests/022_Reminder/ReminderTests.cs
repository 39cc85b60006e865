using Tizen.TV.Broadcast.Reminder;
using Xunit;

namespace Tests.P022
{
    public class ReminderTests
    {
        /// <summary>
        /// A reminder is added as its JSON payload; a reminder without payload (or none at all) is
        /// refused before it reaches the reminder service, and the list stays as it was.
        /// </summary>
        [Fact]
        public void ReminderWithoutPayloadIsRefusedAndListUnchanged()
        {
            ReminderAPI api = new ReminderAPI();
            int before = api.GetReminderListSize();

            Assert.False(api.AddRemindItem(new CRemindInfo(), false, true));
            Assert.False(api.AddRemindItem(null, false, true));
            Assert.Equal(before, api.GetReminderListSize());
        }

        /// <summary>
        /// Single lookups always give an item, one in its "not set" state when nothing matches;
        /// list lookups give a list, an empty one for no reminder given.
        /// </summary>
        [Fact]
        public void LookupsGiveUnsetItemAndEmptyLists()
        {
            ReminderAPI api = new ReminderAPI();

            CRemindInfo item = api.GetRemindItemByUid(42);
            Assert.NotNull(item);
            Assert.Equal(0xffffffffu, item.m_nUid);
            Assert.Equal(0xFFFFFFFFFFFFFFFFUL, item.m_nServiceId);
            Assert.Equal(EReminderRepeatType.REMINDER_REPEAT_ONCE, item.m_nRepeatType);

            Assert.Empty(api.GetOverlappingRemindItems(null, false));
            Assert.Empty(api.GetRemindItemsByType((int)EReminderRepeatType.REMINDER_REPEAT_ONCE));
        }
    }
}
