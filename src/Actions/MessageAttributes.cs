/*
 * Lists message attribute choices, each mapped to a snake_case Parameter and a label key.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// All at 0 asks for every attribute, and the other values pick a single one.
    /// </summary>
    public enum MessageAttributes
    {
        /// <summary>
        /// All reuses the label key EnumLabelSessionBasedAll rather than having one of its own, and
        /// the other four keys end in Test.
        /// </summary>
        [EnumMarkup(Parameter = "all", LabelResource = "EnumLabelSessionBasedAll", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        All = 0,

        /// <summary>
        /// Parameter strings are shortened forms of the member names: ApproximateReceiveCount maps
        /// to receive_count and ApproximateFirstReceiveTimestamp to first_receive_timestamp, so
        /// code matching by text must use these strings.
        /// </summary>
        [EnumMarkup(Parameter = "sender_id", LabelResource = "EnumLabelSenderIdTest", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        SenderId = 1,

        [EnumMarkup(Parameter = "sent_timestamp", LabelResource = "EnumLabelSentTimestampTest", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        SentTimestamp = 2,

        [EnumMarkup(Parameter = "receive_count", LabelResource = "EnumLabelApproximateReceiveCountTest", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ApproximateReceiveCount = 3,

        [EnumMarkup(Parameter = "first_receive_timestamp", LabelResource = "EnumLabelApproximateFirstReceiveTimestampTest", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ApproximateFirstReceiveTimestamp = 4
    }
}
