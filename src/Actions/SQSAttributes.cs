/*
 * Lists the queue attribute choices. Each member carries an EnumMarkup attribute that pairs a
 * label resource key in R with a short lowercase parameter string.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum SQSAttributes
    {
        /// <summary>
        /// All has value 0, so a default-initialized SQSAttributes value is All.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelSessionBasedAll", Parameter = "all")]
        All = 0,
        /// <summary>
        /// Parameter strings are abbreviated, for example numberof_messages for
        /// ApproximateNumberOfMessages, so they cannot be derived from the member names.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelSessionBasedApproximateNumberOfMessages", Parameter = "numberof_messages")]
        ApproximateNumberOfMessages = 1,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelSessionBasedApproximateNumberOfMessagesNotVisible", Parameter = "messages_not_visible")]
        ApproximateNumberOfMessagesNotVisible = 2,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelSessionBasedVisibilityTimeout", Parameter = "visibility_timeout")]
        VisibilityTimeout = 3,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelSessionBasedLastModifiedTimestamp", Parameter = "last_modified")]
        LastModifiedTimestamp = 4,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelSessionBasedPolicy", Parameter = "policy")]
        Policy = 5,
    }
}
