/*
 * Holds one string constant per resource entry the Amazon activities use: a label, a title and a
 * keywords entry for each of eight EC2 and seven RDS activities, and two categories per service.
 * Each value equals its constant's name, so code names the key through the compiler rather than
 * through a literal that could drift.
 */
namespace BelveNex.Resources.Plugins.Amazon
{
    /// <summary>
    /// Names of the entries in R.resx that the activities' attributes take as resource keys.
    /// </summary>
    public static class LocalizableKeys
    {
        /// <summary>
        /// These are const rather than static readonly so they can stand as attribute arguments,
        /// which C# allows only for compile-time constants; a const value is also copied into each
        /// assembly that uses it, so changing one means rebuilding those assemblies.
        /// </summary>
        public const string ActivityLabelEC2CreateSession = "ActivityLabelEC2CreateSession";
        public const string ActivityLabelEC2EndSession = "ActivityLabelEC2EndSession";
        public const string ActivityLabelEC2LaunchInstance = "ActivityLabelEC2LaunchInstance";
        public const string ActivityLabelEC2ListImages = "ActivityLabelEC2ListImages";
        public const string ActivityLabelEC2RebootInstance = "ActivityLabelEC2RebootInstance";
        public const string ActivityLabelEC2StartInstance = "ActivityLabelEC2StartInstance";
        public const string ActivityLabelEC2StopInstance = "ActivityLabelEC2StopInstance";
        public const string ActivityLabelEC2TerminateInstance = "ActivityLabelEC2TerminateInstance";
        /// <summary>
        /// The RDS labels follow the EC2 ones because the list runs in ordinal order of name; a new
        /// key goes where its spelling puts it, so an ActivityLabelEC2DescribeInstance would sit
        /// between CreateSession and EndSession.
        /// </summary>
        public const string ActivityLabelRDSAuthorizeSecurityGroup = "ActivityLabelRDSAuthorizeSecurityGroup";
        public const string ActivityLabelRDSCreateSecurityGroup = "ActivityLabelRDSCreateSecurityGroup";
        public const string ActivityLabelRDSDeleteSecurityGroup = "ActivityLabelRDSDeleteSecurityGroup";
        public const string ActivityLabelRDSDeleteSnapShot = "ActivityLabelRDSDeleteSnapShot";
        public const string ActivityLabelRDSListSecurityGroups = "ActivityLabelRDSListSecurityGroups";
        public const string ActivityLabelRDSListSnapShots = "ActivityLabelRDSListSnapShots";
        public const string ActivityLabelRDSRevokeSecurityGroup = "ActivityLabelRDSRevokeSecurityGroup";
        /// <summary>
        /// Titles use the same fifteen activity suffixes as the labels, in the same order, and
        /// every activity here has an entry in each of the three groups, so adding an activity
        /// means adding three constants.
        /// </summary>
        public const string ActivityTitleEC2CreateSession = "ActivityTitleEC2CreateSession";
        public const string ActivityTitleEC2EndSession = "ActivityTitleEC2EndSession";
        public const string ActivityTitleEC2LaunchInstance = "ActivityTitleEC2LaunchInstance";
        public const string ActivityTitleEC2ListImages = "ActivityTitleEC2ListImages";
        public const string ActivityTitleEC2RebootInstance = "ActivityTitleEC2RebootInstance";
        public const string ActivityTitleEC2StartInstance = "ActivityTitleEC2StartInstance";
        public const string ActivityTitleEC2StopInstance = "ActivityTitleEC2StopInstance";
        public const string ActivityTitleEC2TerminateInstance = "ActivityTitleEC2TerminateInstance";
        public const string ActivityTitleRDSAuthorizeSecurityGroup = "ActivityTitleRDSAuthorizeSecurityGroup";
        public const string ActivityTitleRDSCreateSecurityGroup = "ActivityTitleRDSCreateSecurityGroup";
        public const string ActivityTitleRDSDeleteSecurityGroup = "ActivityTitleRDSDeleteSecurityGroup";
        public const string ActivityTitleRDSDeleteSnapShot = "ActivityTitleRDSDeleteSnapShot";
        public const string ActivityTitleRDSListSecurityGroups = "ActivityTitleRDSListSecurityGroups";
        public const string ActivityTitleRDSListSnapShots = "ActivityTitleRDSListSnapShots";
        public const string ActivityTitleRDSRevokeSecurityGroup = "ActivityTitleRDSRevokeSecurityGroup";
        /// <summary>
        /// Categories are per service, not per activity: two for EC2 and two for RDS, shared by
        /// that service's activities.
        /// </summary>
        public const string EC2CategoryInstance = "EC2CategoryInstance";
        public const string EC2CategorySession = "EC2CategorySession";
        /// <summary>
        /// Keywords entries repeat the fifteen suffixes once more, so an activity's three keys
        /// differ only in their prefix: ActivityLabelEC2StopInstance, ActivityTitleEC2StopInstance
        /// and KeywordsEC2StopInstance.
        /// </summary>
        public const string KeywordsEC2CreateSession = "KeywordsEC2CreateSession";
        public const string KeywordsEC2EndSession = "KeywordsEC2EndSession";
        public const string KeywordsEC2LaunchInstance = "KeywordsEC2LaunchInstance";
        public const string KeywordsEC2ListImages = "KeywordsEC2ListImages";
        public const string KeywordsEC2RebootInstance = "KeywordsEC2RebootInstance";
        public const string KeywordsEC2StartInstance = "KeywordsEC2StartInstance";
        public const string KeywordsEC2StopInstance = "KeywordsEC2StopInstance";
        public const string KeywordsEC2TerminateInstance = "KeywordsEC2TerminateInstance";
        public const string KeywordsRDSAuthorizeSecurityGroup = "KeywordsRDSAuthorizeSecurityGroup";
        public const string KeywordsRDSCreateSecurityGroup = "KeywordsRDSCreateSecurityGroup";
        public const string KeywordsRDSDeleteSecurityGroup = "KeywordsRDSDeleteSecurityGroup";
        public const string KeywordsRDSDeleteSnapShot = "KeywordsRDSDeleteSnapShot";
        public const string KeywordsRDSListSecurityGroups = "KeywordsRDSListSecurityGroups";
        public const string KeywordsRDSListSnapShots = "KeywordsRDSListSnapShots";
        public const string KeywordsRDSRevokeSecurityGroup = "KeywordsRDSRevokeSecurityGroup";
        /// <summary>
        /// As with every key, the value is the constant's name letter for letter, so renaming only
        /// the constant leaves the looked-up key unchanged.
        /// </summary>
        public const string RDSCategorySecuriyGroup = "RDSCategorySecuriyGroup";
        public const string RDSCategorySnapShot = "RDSCategorySnapShot";
    }
}
