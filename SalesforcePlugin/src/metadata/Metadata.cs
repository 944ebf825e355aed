namespace SOLLAVEX.CRM.metadata {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class OrderSettings : Metadata {
        
        private bool enableNegativeQuantityField;
        
        private bool enableNegativeQuantityFieldSpecified;
        
        private bool enableOrdersField;
        
        private bool enableOrdersFieldSpecified;
        
        private bool enableReductionOrdersField;
        
        private bool enableReductionOrdersFieldSpecified;
        
        public bool enableNegativeQuantity {
            get {
                return this.enableNegativeQuantityField;
            }
            set {
                this.enableNegativeQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNegativeQuantitySpecified {
            get {
                return this.enableNegativeQuantityFieldSpecified;
            }
            set {
                this.enableNegativeQuantityFieldSpecified = value;
            }
        }
        
        public bool enableOrders {
            get {
                return this.enableOrdersField;
            }
            set {
                this.enableOrdersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableOrdersSpecified {
            get {
                return this.enableOrdersFieldSpecified;
            }
            set {
                this.enableOrdersFieldSpecified = value;
            }
        }
        
        public bool enableReductionOrders {
            get {
                return this.enableReductionOrdersField;
            }
            set {
                this.enableReductionOrdersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableReductionOrdersSpecified {
            get {
                return this.enableReductionOrdersFieldSpecified;
            }
            set {
                this.enableReductionOrdersFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class OpportunitySettings : Metadata {
        
        private bool autoActivateNewRemindersField;
        
        private bool autoActivateNewRemindersFieldSpecified;
        
        private bool enableFindSimilarOpportunitiesField;
        
        private bool enableFindSimilarOpportunitiesFieldSpecified;
        
        private bool enableOpportunityTeamField;
        
        private bool enableOpportunityTeamFieldSpecified;
        
        private bool enableUpdateRemindersField;
        
        private bool enableUpdateRemindersFieldSpecified;
        
        private FindSimilarOppFilter findSimilarOppFilterField;
        
        private bool promptToAddProductsField;
        
        private bool promptToAddProductsFieldSpecified;
        
        public bool autoActivateNewReminders {
            get {
                return this.autoActivateNewRemindersField;
            }
            set {
                this.autoActivateNewRemindersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autoActivateNewRemindersSpecified {
            get {
                return this.autoActivateNewRemindersFieldSpecified;
            }
            set {
                this.autoActivateNewRemindersFieldSpecified = value;
            }
        }
        
        public bool enableFindSimilarOpportunities {
            get {
                return this.enableFindSimilarOpportunitiesField;
            }
            set {
                this.enableFindSimilarOpportunitiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableFindSimilarOpportunitiesSpecified {
            get {
                return this.enableFindSimilarOpportunitiesFieldSpecified;
            }
            set {
                this.enableFindSimilarOpportunitiesFieldSpecified = value;
            }
        }
        
        public bool enableOpportunityTeam {
            get {
                return this.enableOpportunityTeamField;
            }
            set {
                this.enableOpportunityTeamField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableOpportunityTeamSpecified {
            get {
                return this.enableOpportunityTeamFieldSpecified;
            }
            set {
                this.enableOpportunityTeamFieldSpecified = value;
            }
        }
        
        public bool enableUpdateReminders {
            get {
                return this.enableUpdateRemindersField;
            }
            set {
                this.enableUpdateRemindersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUpdateRemindersSpecified {
            get {
                return this.enableUpdateRemindersFieldSpecified;
            }
            set {
                this.enableUpdateRemindersFieldSpecified = value;
            }
        }
        
        public FindSimilarOppFilter findSimilarOppFilter {
            get {
                return this.findSimilarOppFilterField;
            }
            set {
                this.findSimilarOppFilterField = value;
            }
        }
        
        public bool promptToAddProducts {
            get {
                return this.promptToAddProductsField;
            }
            set {
                this.promptToAddProductsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool promptToAddProductsSpecified {
            get {
                return this.promptToAddProductsFieldSpecified;
            }
            set {
                this.promptToAddProductsFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class FindSimilarOppFilter {
        
        private string[] similarOpportunitiesDisplayColumnsField;
        
        private string[] similarOpportunitiesMatchFieldsField;
        
        [System.Xml.Serialization.XmlElementAttribute("similarOpportunitiesDisplayColumns")]
        public string[] similarOpportunitiesDisplayColumns {
            get {
                return this.similarOpportunitiesDisplayColumnsField;
            }
            set {
                this.similarOpportunitiesDisplayColumnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("similarOpportunitiesMatchFields")]
        public string[] similarOpportunitiesMatchFields {
            get {
                return this.similarOpportunitiesMatchFieldsField;
            }
            set {
                this.similarOpportunitiesMatchFieldsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Network : Metadata {
        
        private bool allowMembersToFlagField;
        
        private bool allowMembersToFlagFieldSpecified;
        
        private Branding brandingField;
        
        private string caseCommentEmailTemplateField;
        
        private string changePasswordTemplateField;
        
        private string descriptionField;
        
        private string emailSenderAddressField;
        
        private string emailSenderNameField;
        
        private bool enableGuestChatterField;
        
        private bool enableGuestChatterFieldSpecified;
        
        private bool enableInvitationField;
        
        private bool enableInvitationFieldSpecified;
        
        private bool enableKnowledgeableField;
        
        private bool enableKnowledgeableFieldSpecified;
        
        private bool enableNicknameDisplayField;
        
        private bool enableNicknameDisplayFieldSpecified;
        
        private bool enablePrivateMessagesField;
        
        private bool enablePrivateMessagesFieldSpecified;
        
        private bool enableReputationField;
        
        private bool enableReputationFieldSpecified;
        
        private string feedChannelField;
        
        private string forgotPasswordTemplateField;
        
        private string logoutUrlField;
        
        private NetworkMemberGroup networkMemberGroupsField;
        
        private string newSenderAddressField;
        
        private string picassoSiteField;
        
        private ReputationLevel[] reputationLevelsField;
        
        private ReputationPointsRule[] reputationPointsRulesField;
        
        private string selfRegProfileField;
        
        private bool selfRegistrationField;
        
        private bool selfRegistrationFieldSpecified;
        
        private bool sendWelcomeEmailField;
        
        private bool sendWelcomeEmailFieldSpecified;
        
        private string siteField;
        
        private NetworkStatus statusField;
        
        private NetworkTabSet tabsField;
        
        private string urlPathPrefixField;
        
        private string welcomeTemplateField;

        public bool allowMembersToFlag {
            get {
                return this.allowMembersToFlagField;
            }
            set {
                this.allowMembersToFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowMembersToFlagSpecified {
            get {
                return this.allowMembersToFlagFieldSpecified;
            }
            set {
                this.allowMembersToFlagFieldSpecified = value;
            }
        }
        
        public Branding branding {
            get {
                return this.brandingField;
            }
            set {
                this.brandingField = value;
            }
        }
        
        public string caseCommentEmailTemplate {
            get {
                return this.caseCommentEmailTemplateField;
            }
            set {
                this.caseCommentEmailTemplateField = value;
            }
        }
        
        public string changePasswordTemplate {
            get {
                return this.changePasswordTemplateField;
            }
            set {
                this.changePasswordTemplateField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string emailSenderAddress {
            get {
                return this.emailSenderAddressField;
            }
            set {
                this.emailSenderAddressField = value;
            }
        }
        
        public string emailSenderName {
            get {
                return this.emailSenderNameField;
            }
            set {
                this.emailSenderNameField = value;
            }
        }
        
        public bool enableGuestChatter {
            get {
                return this.enableGuestChatterField;
            }
            set {
                this.enableGuestChatterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableGuestChatterSpecified {
            get {
                return this.enableGuestChatterFieldSpecified;
            }
            set {
                this.enableGuestChatterFieldSpecified = value;
            }
        }
        
        public bool enableInvitation {
            get {
                return this.enableInvitationField;
            }
            set {
                this.enableInvitationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableInvitationSpecified {
            get {
                return this.enableInvitationFieldSpecified;
            }
            set {
                this.enableInvitationFieldSpecified = value;
            }
        }
        
        public bool enableKnowledgeable {
            get {
                return this.enableKnowledgeableField;
            }
            set {
                this.enableKnowledgeableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableKnowledgeableSpecified {
            get {
                return this.enableKnowledgeableFieldSpecified;
            }
            set {
                this.enableKnowledgeableFieldSpecified = value;
            }
        }
        
        public bool enableNicknameDisplay {
            get {
                return this.enableNicknameDisplayField;
            }
            set {
                this.enableNicknameDisplayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNicknameDisplaySpecified {
            get {
                return this.enableNicknameDisplayFieldSpecified;
            }
            set {
                this.enableNicknameDisplayFieldSpecified = value;
            }
        }
        
        public bool enablePrivateMessages {
            get {
                return this.enablePrivateMessagesField;
            }
            set {
                this.enablePrivateMessagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePrivateMessagesSpecified {
            get {
                return this.enablePrivateMessagesFieldSpecified;
            }
            set {
                this.enablePrivateMessagesFieldSpecified = value;
            }
        }
        
        public bool enableReputation {
            get {
                return this.enableReputationField;
            }
            set {
                this.enableReputationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableReputationSpecified {
            get {
                return this.enableReputationFieldSpecified;
            }
            set {
                this.enableReputationFieldSpecified = value;
            }
        }
        
        public string feedChannel {
            get {
                return this.feedChannelField;
            }
            set {
                this.feedChannelField = value;
            }
        }
        
        public string forgotPasswordTemplate {
            get {
                return this.forgotPasswordTemplateField;
            }
            set {
                this.forgotPasswordTemplateField = value;
            }
        }
        
        public string logoutUrl {
            get {
                return this.logoutUrlField;
            }
            set {
                this.logoutUrlField = value;
            }
        }
        
        public NetworkMemberGroup networkMemberGroups {
            get {
                return this.networkMemberGroupsField;
            }
            set {
                this.networkMemberGroupsField = value;
            }
        }
        
        public string newSenderAddress {
            get {
                return this.newSenderAddressField;
            }
            set {
                this.newSenderAddressField = value;
            }
        }
        
        public string picassoSite {
            get {
                return this.picassoSiteField;
            }
            set {
                this.picassoSiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("level", IsNullable=false)]
        public ReputationLevel[] reputationLevels {
            get {
                return this.reputationLevelsField;
            }
            set {
                this.reputationLevelsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("pointsRule", IsNullable=false)]
        public ReputationPointsRule[] reputationPointsRules {
            get {
                return this.reputationPointsRulesField;
            }
            set {
                this.reputationPointsRulesField = value;
            }
        }
        
        public string selfRegProfile {
            get {
                return this.selfRegProfileField;
            }
            set {
                this.selfRegProfileField = value;
            }
        }
        
        public bool selfRegistration {
            get {
                return this.selfRegistrationField;
            }
            set {
                this.selfRegistrationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selfRegistrationSpecified {
            get {
                return this.selfRegistrationFieldSpecified;
            }
            set {
                this.selfRegistrationFieldSpecified = value;
            }
        }
        
        public bool sendWelcomeEmail {
            get {
                return this.sendWelcomeEmailField;
            }
            set {
                this.sendWelcomeEmailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sendWelcomeEmailSpecified {
            get {
                return this.sendWelcomeEmailFieldSpecified;
            }
            set {
                this.sendWelcomeEmailFieldSpecified = value;
            }
        }
        
        public string site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
            }
        }
        
        public NetworkStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public NetworkTabSet tabs {
            get {
                return this.tabsField;
            }
            set {
                this.tabsField = value;
            }
        }
        
        public string urlPathPrefix {
            get {
                return this.urlPathPrefixField;
            }
            set {
                this.urlPathPrefixField = value;
            }
        }
        
        public string welcomeTemplate {
            get {
                return this.welcomeTemplateField;
            }
            set {
                this.welcomeTemplateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Branding {
        
        private string loginFooterTextField;
        
        private string loginLogoField;
        
        private string pageFooterField;
        
        private string pageHeaderField;
        
        private string primaryColorField;
        
        private string primaryComplementColorField;
        
        private string quaternaryColorField;
        
        private string quaternaryComplementColorField;
        
        private string secondaryColorField;
        
        private string tertiaryColorField;
        
        private string tertiaryComplementColorField;
        
        private string zeronaryColorField;
        
        private string zeronaryComplementColorField;

        public string loginFooterText {
            get {
                return this.loginFooterTextField;
            }
            set {
                this.loginFooterTextField = value;
            }
        }
        
        public string loginLogo {
            get {
                return this.loginLogoField;
            }
            set {
                this.loginLogoField = value;
            }
        }
        
        public string pageFooter {
            get {
                return this.pageFooterField;
            }
            set {
                this.pageFooterField = value;
            }
        }
        
        public string pageHeader {
            get {
                return this.pageHeaderField;
            }
            set {
                this.pageHeaderField = value;
            }
        }
        
        public string primaryColor {
            get {
                return this.primaryColorField;
            }
            set {
                this.primaryColorField = value;
            }
        }
        
        public string primaryComplementColor {
            get {
                return this.primaryComplementColorField;
            }
            set {
                this.primaryComplementColorField = value;
            }
        }
        
        public string quaternaryColor {
            get {
                return this.quaternaryColorField;
            }
            set {
                this.quaternaryColorField = value;
            }
        }
        
        public string quaternaryComplementColor {
            get {
                return this.quaternaryComplementColorField;
            }
            set {
                this.quaternaryComplementColorField = value;
            }
        }
        
        public string secondaryColor {
            get {
                return this.secondaryColorField;
            }
            set {
                this.secondaryColorField = value;
            }
        }
        
        public string tertiaryColor {
            get {
                return this.tertiaryColorField;
            }
            set {
                this.tertiaryColorField = value;
            }
        }
        
        public string tertiaryComplementColor {
            get {
                return this.tertiaryComplementColorField;
            }
            set {
                this.tertiaryComplementColorField = value;
            }
        }
        
        public string zeronaryColor {
            get {
                return this.zeronaryColorField;
            }
            set {
                this.zeronaryColorField = value;
            }
        }
        
        public string zeronaryComplementColor {
            get {
                return this.zeronaryComplementColorField;
            }
            set {
                this.zeronaryComplementColorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class NetworkMemberGroup {
        
        private string[] permissionSetField;
        
        private string[] profileField;
        
        [System.Xml.Serialization.XmlElementAttribute("permissionSet")]
        public string[] permissionSet {
            get {
                return this.permissionSetField;
            }
            set {
                this.permissionSetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("profile")]
        public string[] profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class ReputationLevel {
        
        private ReputationBranding brandingField;
        
        private string labelField;
        
        private double lowerThresholdField;
        
        public ReputationBranding branding {
            get {
                return this.brandingField;
            }
            set {
                this.brandingField = value;
            }
        }
        
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public double lowerThreshold {
            get {
                return this.lowerThresholdField;
            }
            set {
                this.lowerThresholdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class ReputationBranding {
        
        private string smallImageField;
        
        public string smallImage {
            get {
                return this.smallImageField;
            }
            set {
                this.smallImageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class ReputationPointsRule {
        
        private string eventTypeField;
        
        private int pointsField;
        
        public string eventType {
            get {
                return this.eventTypeField;
            }
            set {
                this.eventTypeField = value;
            }
        }
        
        public int points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class NetworkTabSet {
        
        private string[] customTabField;
        
        private string defaultTabField;
        
        private string[] standardTabField;
        
        [System.Xml.Serialization.XmlElementAttribute("customTab")]
        public string[] customTab {
            get {
                return this.customTabField;
            }
            set {
                this.customTabField = value;
            }
        }
        
        public string defaultTab {
            get {
                return this.defaultTabField;
            }
            set {
                this.defaultTabField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("standardTab")]
        public string[] standardTab {
            get {
                return this.standardTabField;
            }
            set {
                this.standardTabField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class NamedCredential : Metadata {
        
        private string authProviderField;
        
        private string certificateField;
        
        private string endpointField;
        
        private string labelField;
        
        private string oauthRefreshTokenField;
        
        private string oauthScopeField;
        
        private string oauthTokenField;
        
        private string passwordField;
        
        private ExternalPrincipalType principalTypeField;
        
        private AuthenticationProtocol protocolField;
        
        private string usernameField;

        public string authProvider {
            get {
                return this.authProviderField;
            }
            set {
                this.authProviderField = value;
            }
        }
        
        public string certificate {
            get {
                return this.certificateField;
            }
            set {
                this.certificateField = value;
            }
        }
        
        public string endpoint {
            get {
                return this.endpointField;
            }
            set {
                this.endpointField = value;
            }
        }
        
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public string oauthRefreshToken {
            get {
                return this.oauthRefreshTokenField;
            }
            set {
                this.oauthRefreshTokenField = value;
            }
        }
        
        public string oauthScope {
            get {
                return this.oauthScopeField;
            }
            set {
                this.oauthScopeField = value;
            }
        }
        
        public string oauthToken {
            get {
                return this.oauthTokenField;
            }
            set {
                this.oauthTokenField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public ExternalPrincipalType principalType {
            get {
                return this.principalTypeField;
            }
            set {
                this.principalTypeField = value;
            }
        }
        
        public AuthenticationProtocol protocol {
            get {
                return this.protocolField;
            }
            set {
                this.protocolField = value;
            }
        }
        
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class NameSettings : Metadata {
        
        private bool enableMiddleNameField;
        
        private bool enableMiddleNameFieldSpecified;
        
        private bool enableNameSuffixField;
        
        private bool enableNameSuffixFieldSpecified;
        
        public bool enableMiddleName {
            get {
                return this.enableMiddleNameField;
            }
            set {
                this.enableMiddleNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMiddleNameSpecified {
            get {
                return this.enableMiddleNameFieldSpecified;
            }
            set {
                this.enableMiddleNameFieldSpecified = value;
            }
        }
        
        public bool enableNameSuffix {
            get {
                return this.enableNameSuffixField;
            }
            set {
                this.enableNameSuffixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableNameSuffixSpecified {
            get {
                return this.enableNameSuffixFieldSpecified;
            }
            set {
                this.enableNameSuffixFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class MobileSettings : Metadata {
        
        private ChatterMobileSettings chatterMobileField;
        
        private DashboardMobileSettings dashboardMobileField;
        
        private SFDCMobileSettings salesforceMobileField;
        
        private TouchMobileSettings touchMobileField;

        public ChatterMobileSettings chatterMobile {
            get {
                return this.chatterMobileField;
            }
            set {
                this.chatterMobileField = value;
            }
        }
        
        public DashboardMobileSettings dashboardMobile {
            get {
                return this.dashboardMobileField;
            }
            set {
                this.dashboardMobileField = value;
            }
        }
        
        public SFDCMobileSettings salesforceMobile {
            get {
                return this.salesforceMobileField;
            }
            set {
                this.salesforceMobileField = value;
            }
        }
        
        public TouchMobileSettings touchMobile {
            get {
                return this.touchMobileField;
            }
            set {
                this.touchMobileField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class ChatterMobileSettings {
        
        private bool enablePushNotificationsField;
        
        private bool enablePushNotificationsFieldSpecified;
        
        public bool enablePushNotifications {
            get {
                return this.enablePushNotificationsField;
            }
            set {
                this.enablePushNotificationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePushNotificationsSpecified {
            get {
                return this.enablePushNotificationsFieldSpecified;
            }
            set {
                this.enablePushNotificationsFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class DashboardMobileSettings {
        
        private bool enableDashboardIPadAppField;
        
        private bool enableDashboardIPadAppFieldSpecified;
        
        public bool enableDashboardIPadApp {
            get {
                return this.enableDashboardIPadAppField;
            }
            set {
                this.enableDashboardIPadAppField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableDashboardIPadAppSpecified {
            get {
                return this.enableDashboardIPadAppFieldSpecified;
            }
            set {
                this.enableDashboardIPadAppFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SFDCMobileSettings {
        
        private bool enableMobileLiteField;
        
        private bool enableMobileLiteFieldSpecified;
        
        private bool enableUserToDeviceLinkingField;
        
        private bool enableUserToDeviceLinkingFieldSpecified;
        
        public bool enableMobileLite {
            get {
                return this.enableMobileLiteField;
            }
            set {
                this.enableMobileLiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableMobileLiteSpecified {
            get {
                return this.enableMobileLiteFieldSpecified;
            }
            set {
                this.enableMobileLiteFieldSpecified = value;
            }
        }
        
        public bool enableUserToDeviceLinking {
            get {
                return this.enableUserToDeviceLinkingField;
            }
            set {
                this.enableUserToDeviceLinkingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableUserToDeviceLinkingSpecified {
            get {
                return this.enableUserToDeviceLinkingFieldSpecified;
            }
            set {
                this.enableUserToDeviceLinkingFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class TouchMobileSettings {
        
        private bool enableTouchAppIPadField;
        
        private bool enableTouchAppIPadFieldSpecified;
        
        private bool enableTouchAppIPhoneField;
        
        private bool enableTouchAppIPhoneFieldSpecified;
        
        private bool enableTouchBrowserIPadField;
        
        private bool enableTouchBrowserIPadFieldSpecified;
        
        private bool enableTouchIosPhoneField;
        
        private bool enableTouchIosPhoneFieldSpecified;
        
        private bool enableVisualforceInTouchField;
        
        private bool enableVisualforceInTouchFieldSpecified;

        public bool enableTouchAppIPad {
            get {
                return this.enableTouchAppIPadField;
            }
            set {
                this.enableTouchAppIPadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTouchAppIPadSpecified {
            get {
                return this.enableTouchAppIPadFieldSpecified;
            }
            set {
                this.enableTouchAppIPadFieldSpecified = value;
            }
        }
        
        public bool enableTouchAppIPhone {
            get {
                return this.enableTouchAppIPhoneField;
            }
            set {
                this.enableTouchAppIPhoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTouchAppIPhoneSpecified {
            get {
                return this.enableTouchAppIPhoneFieldSpecified;
            }
            set {
                this.enableTouchAppIPhoneFieldSpecified = value;
            }
        }
        
        public bool enableTouchBrowserIPad {
            get {
                return this.enableTouchBrowserIPadField;
            }
            set {
                this.enableTouchBrowserIPadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTouchBrowserIPadSpecified {
            get {
                return this.enableTouchBrowserIPadFieldSpecified;
            }
            set {
                this.enableTouchBrowserIPadFieldSpecified = value;
            }
        }
        
        public bool enableTouchIosPhone {
            get {
                return this.enableTouchIosPhoneField;
            }
            set {
                this.enableTouchIosPhoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableTouchIosPhoneSpecified {
            get {
                return this.enableTouchIosPhoneFieldSpecified;
            }
            set {
                this.enableTouchIosPhoneFieldSpecified = value;
            }
        }
        
        public bool enableVisualforceInTouch {
            get {
                return this.enableVisualforceInTouchField;
            }
            set {
                this.enableVisualforceInTouchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableVisualforceInTouchSpecified {
            get {
                return this.enableVisualforceInTouchFieldSpecified;
            }
            set {
                this.enableVisualforceInTouchFieldSpecified = value;
            }
        }
    }
}
