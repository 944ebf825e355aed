using System.Xml.Serialization;

namespace SOLLAVEX.CRM.metadata
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class PasswordPolicies {
        
        private string apiOnlyUserHomePageURLField;
        
        private Complexity complexityField;
        
        private bool complexityFieldSpecified;
        
        private Expiration expirationField;
        
        private bool expirationFieldSpecified;
        
        private string historyRestrictionField;
        
        private LockoutInterval lockoutIntervalField;
        
        private bool lockoutIntervalFieldSpecified;
        
        private MaxLoginAttempts maxLoginAttemptsField;
        
        private bool maxLoginAttemptsFieldSpecified;
        
        private string minimumPasswordLengthField;
        
        private bool minimumPasswordLifetimeField;
        
        private bool minimumPasswordLifetimeFieldSpecified;
        
        private bool obscureSecretAnswerField;
        
        private bool obscureSecretAnswerFieldSpecified;
        
        private string passwordAssistanceMessageField;
        
        private string passwordAssistanceURLField;
        
        private QuestionRestriction questionRestrictionField;
        
        private bool questionRestrictionFieldSpecified;
        
        /// <remarks/>
        public string apiOnlyUserHomePageURL {
            get {
                return this.apiOnlyUserHomePageURLField;
            }
            set {
                this.apiOnlyUserHomePageURLField = value;
            }
        }
        
        /// <remarks/>
        public Complexity complexity {
            get {
                return this.complexityField;
            }
            set {
                this.complexityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool complexitySpecified {
            get {
                return this.complexityFieldSpecified;
            }
            set {
                this.complexityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public Expiration expiration {
            get {
                return this.expirationField;
            }
            set {
                this.expirationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expirationSpecified {
            get {
                return this.expirationFieldSpecified;
            }
            set {
                this.expirationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string historyRestriction {
            get {
                return this.historyRestrictionField;
            }
            set {
                this.historyRestrictionField = value;
            }
        }
        
        /// <remarks/>
        public LockoutInterval lockoutInterval {
            get {
                return this.lockoutIntervalField;
            }
            set {
                this.lockoutIntervalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lockoutIntervalSpecified {
            get {
                return this.lockoutIntervalFieldSpecified;
            }
            set {
                this.lockoutIntervalFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public MaxLoginAttempts maxLoginAttempts {
            get {
                return this.maxLoginAttemptsField;
            }
            set {
                this.maxLoginAttemptsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxLoginAttemptsSpecified {
            get {
                return this.maxLoginAttemptsFieldSpecified;
            }
            set {
                this.maxLoginAttemptsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string minimumPasswordLength {
            get {
                return this.minimumPasswordLengthField;
            }
            set {
                this.minimumPasswordLengthField = value;
            }
        }
        
        /// <remarks/>
        public bool minimumPasswordLifetime {
            get {
                return this.minimumPasswordLifetimeField;
            }
            set {
                this.minimumPasswordLifetimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minimumPasswordLifetimeSpecified {
            get {
                return this.minimumPasswordLifetimeFieldSpecified;
            }
            set {
                this.minimumPasswordLifetimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool obscureSecretAnswer {
            get {
                return this.obscureSecretAnswerField;
            }
            set {
                this.obscureSecretAnswerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool obscureSecretAnswerSpecified {
            get {
                return this.obscureSecretAnswerFieldSpecified;
            }
            set {
                this.obscureSecretAnswerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string passwordAssistanceMessage {
            get {
                return this.passwordAssistanceMessageField;
            }
            set {
                this.passwordAssistanceMessageField = value;
            }
        }
        
        /// <remarks/>
        public string passwordAssistanceURL {
            get {
                return this.passwordAssistanceURLField;
            }
            set {
                this.passwordAssistanceURLField = value;
            }
        }
        
        /// <remarks/>
        public QuestionRestriction questionRestriction {
            get {
                return this.questionRestrictionField;
            }
            set {
                this.questionRestrictionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool questionRestrictionSpecified {
            get {
                return this.questionRestrictionFieldSpecified;
            }
            set {
                this.questionRestrictionFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class SessionSettings {
        
        private bool disableTimeoutWarningField;
        
        private bool disableTimeoutWarningFieldSpecified;
        
        private bool enableCSPOnEmailField;
        
        private bool enableCSPOnEmailFieldSpecified;
        
        private bool enableCSRFOnGetField;
        
        private bool enableCSRFOnGetFieldSpecified;
        
        private bool enableCSRFOnPostField;
        
        private bool enableCSRFOnPostFieldSpecified;
        
        private bool enableCacheAndAutocompleteField;
        
        private bool enableCacheAndAutocompleteFieldSpecified;
        
        private bool enableClickjackNonsetupSFDCField;
        
        private bool enableClickjackNonsetupSFDCFieldSpecified;
        
        private bool enableClickjackNonsetupUserField;
        
        private bool enableClickjackNonsetupUserFieldSpecified;
        
        private bool enableClickjackNonsetupUserHeaderlessField;
        
        private bool enableClickjackNonsetupUserHeaderlessFieldSpecified;
        
        private bool enableClickjackSetupField;
        
        private bool enableClickjackSetupFieldSpecified;
        
        private bool enablePostForSessionsField;
        
        private bool enablePostForSessionsFieldSpecified;
        
        private bool enableSMSIdentityField;
        
        private bool enableSMSIdentityFieldSpecified;
        
        private bool enforceIpRangesEveryRequestField;
        
        private bool enforceIpRangesEveryRequestFieldSpecified;
        
        private bool forceLogoutOnSessionTimeoutField;
        
        private bool forceLogoutOnSessionTimeoutFieldSpecified;
        
        private bool forceReloginField;
        
        private bool forceReloginFieldSpecified;
        
        private bool lockSessionsToDomainField;
        
        private bool lockSessionsToDomainFieldSpecified;
        
        private bool lockSessionsToIpField;
        
        private bool lockSessionsToIpFieldSpecified;
        
        private string logoutURLField;
        
        private SessionTimeout sessionTimeoutField;
        
        private bool sessionTimeoutFieldSpecified;
        
        /// <remarks/>
        public bool disableTimeoutWarning {
            get {
                return this.disableTimeoutWarningField;
            }
            set {
                this.disableTimeoutWarningField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool disableTimeoutWarningSpecified {
            get {
                return this.disableTimeoutWarningFieldSpecified;
            }
            set {
                this.disableTimeoutWarningFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableCSPOnEmail {
            get {
                return this.enableCSPOnEmailField;
            }
            set {
                this.enableCSPOnEmailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCSPOnEmailSpecified {
            get {
                return this.enableCSPOnEmailFieldSpecified;
            }
            set {
                this.enableCSPOnEmailFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableCSRFOnGet {
            get {
                return this.enableCSRFOnGetField;
            }
            set {
                this.enableCSRFOnGetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCSRFOnGetSpecified {
            get {
                return this.enableCSRFOnGetFieldSpecified;
            }
            set {
                this.enableCSRFOnGetFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableCSRFOnPost {
            get {
                return this.enableCSRFOnPostField;
            }
            set {
                this.enableCSRFOnPostField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCSRFOnPostSpecified {
            get {
                return this.enableCSRFOnPostFieldSpecified;
            }
            set {
                this.enableCSRFOnPostFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableCacheAndAutocomplete {
            get {
                return this.enableCacheAndAutocompleteField;
            }
            set {
                this.enableCacheAndAutocompleteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableCacheAndAutocompleteSpecified {
            get {
                return this.enableCacheAndAutocompleteFieldSpecified;
            }
            set {
                this.enableCacheAndAutocompleteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableClickjackNonsetupSFDC {
            get {
                return this.enableClickjackNonsetupSFDCField;
            }
            set {
                this.enableClickjackNonsetupSFDCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableClickjackNonsetupSFDCSpecified {
            get {
                return this.enableClickjackNonsetupSFDCFieldSpecified;
            }
            set {
                this.enableClickjackNonsetupSFDCFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableClickjackNonsetupUser {
            get {
                return this.enableClickjackNonsetupUserField;
            }
            set {
                this.enableClickjackNonsetupUserField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableClickjackNonsetupUserSpecified {
            get {
                return this.enableClickjackNonsetupUserFieldSpecified;
            }
            set {
                this.enableClickjackNonsetupUserFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableClickjackNonsetupUserHeaderless {
            get {
                return this.enableClickjackNonsetupUserHeaderlessField;
            }
            set {
                this.enableClickjackNonsetupUserHeaderlessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableClickjackNonsetupUserHeaderlessSpecified {
            get {
                return this.enableClickjackNonsetupUserHeaderlessFieldSpecified;
            }
            set {
                this.enableClickjackNonsetupUserHeaderlessFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableClickjackSetup {
            get {
                return this.enableClickjackSetupField;
            }
            set {
                this.enableClickjackSetupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableClickjackSetupSpecified {
            get {
                return this.enableClickjackSetupFieldSpecified;
            }
            set {
                this.enableClickjackSetupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enablePostForSessions {
            get {
                return this.enablePostForSessionsField;
            }
            set {
                this.enablePostForSessionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enablePostForSessionsSpecified {
            get {
                return this.enablePostForSessionsFieldSpecified;
            }
            set {
                this.enablePostForSessionsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enableSMSIdentity {
            get {
                return this.enableSMSIdentityField;
            }
            set {
                this.enableSMSIdentityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSMSIdentitySpecified {
            get {
                return this.enableSMSIdentityFieldSpecified;
            }
            set {
                this.enableSMSIdentityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool enforceIpRangesEveryRequest {
            get {
                return this.enforceIpRangesEveryRequestField;
            }
            set {
                this.enforceIpRangesEveryRequestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enforceIpRangesEveryRequestSpecified {
            get {
                return this.enforceIpRangesEveryRequestFieldSpecified;
            }
            set {
                this.enforceIpRangesEveryRequestFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool forceLogoutOnSessionTimeout {
            get {
                return this.forceLogoutOnSessionTimeoutField;
            }
            set {
                this.forceLogoutOnSessionTimeoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool forceLogoutOnSessionTimeoutSpecified {
            get {
                return this.forceLogoutOnSessionTimeoutFieldSpecified;
            }
            set {
                this.forceLogoutOnSessionTimeoutFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool forceRelogin {
            get {
                return this.forceReloginField;
            }
            set {
                this.forceReloginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool forceReloginSpecified {
            get {
                return this.forceReloginFieldSpecified;
            }
            set {
                this.forceReloginFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool lockSessionsToDomain {
            get {
                return this.lockSessionsToDomainField;
            }
            set {
                this.lockSessionsToDomainField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lockSessionsToDomainSpecified {
            get {
                return this.lockSessionsToDomainFieldSpecified;
            }
            set {
                this.lockSessionsToDomainFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool lockSessionsToIp {
            get {
                return this.lockSessionsToIpField;
            }
            set {
                this.lockSessionsToIpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lockSessionsToIpSpecified {
            get {
                return this.lockSessionsToIpFieldSpecified;
            }
            set {
                this.lockSessionsToIpFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string logoutURL {
            get {
                return this.logoutURLField;
            }
            set {
                this.logoutURLField = value;
            }
        }
        
        /// <remarks/>
        public SessionTimeout sessionTimeout {
            get {
                return this.sessionTimeoutField;
            }
            set {
                this.sessionTimeoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sessionTimeoutSpecified {
            get {
                return this.sessionTimeoutFieldSpecified;
            }
            set {
                this.sessionTimeoutFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class SamlSsoConfig : Metadata {
        
        private string attributeNameField;
        
        private string attributeNameIdFormatField;
        
        private string decryptionCertificateField;
        
        private string errorUrlField;
        
        private string executionUserIdField;
        
        private SamlIdentityLocationType identityLocationField;
        
        private SamlIdentityType identityMappingField;
        
        private string issuerField;
        
        private string loginUrlField;
        
        private string logoutUrlField;
        
        private string nameField;
        
        private string oauthTokenEndpointField;
        
        private bool redirectBindingField;
        
        private bool redirectBindingFieldSpecified;
        
        private string requestSignatureMethodField;
        
        private string salesforceLoginUrlField;
        
        private string samlEntityIdField;
        
        private string samlJitHandlerIdField;
        
        private SamlType samlVersionField;
        
        private bool userProvisioningField;
        
        private bool userProvisioningFieldSpecified;
        
        private string validationCertField;
        
        /// <remarks/>
        public string attributeName {
            get {
                return this.attributeNameField;
            }
            set {
                this.attributeNameField = value;
            }
        }
        
        /// <remarks/>
        public string attributeNameIdFormat {
            get {
                return this.attributeNameIdFormatField;
            }
            set {
                this.attributeNameIdFormatField = value;
            }
        }
        
        /// <remarks/>
        public string decryptionCertificate {
            get {
                return this.decryptionCertificateField;
            }
            set {
                this.decryptionCertificateField = value;
            }
        }
        
        /// <remarks/>
        public string errorUrl {
            get {
                return this.errorUrlField;
            }
            set {
                this.errorUrlField = value;
            }
        }
        
        /// <remarks/>
        public string executionUserId {
            get {
                return this.executionUserIdField;
            }
            set {
                this.executionUserIdField = value;
            }
        }
        
        /// <remarks/>
        public SamlIdentityLocationType identityLocation {
            get {
                return this.identityLocationField;
            }
            set {
                this.identityLocationField = value;
            }
        }
        
        /// <remarks/>
        public SamlIdentityType identityMapping {
            get {
                return this.identityMappingField;
            }
            set {
                this.identityMappingField = value;
            }
        }
        
        /// <remarks/>
        public string issuer {
            get {
                return this.issuerField;
            }
            set {
                this.issuerField = value;
            }
        }
        
        /// <remarks/>
        public string loginUrl {
            get {
                return this.loginUrlField;
            }
            set {
                this.loginUrlField = value;
            }
        }
        
        /// <remarks/>
        public string logoutUrl {
            get {
                return this.logoutUrlField;
            }
            set {
                this.logoutUrlField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string oauthTokenEndpoint {
            get {
                return this.oauthTokenEndpointField;
            }
            set {
                this.oauthTokenEndpointField = value;
            }
        }
        
        /// <remarks/>
        public bool redirectBinding {
            get {
                return this.redirectBindingField;
            }
            set {
                this.redirectBindingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool redirectBindingSpecified {
            get {
                return this.redirectBindingFieldSpecified;
            }
            set {
                this.redirectBindingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string requestSignatureMethod {
            get {
                return this.requestSignatureMethodField;
            }
            set {
                this.requestSignatureMethodField = value;
            }
        }
        
        /// <remarks/>
        public string salesforceLoginUrl {
            get {
                return this.salesforceLoginUrlField;
            }
            set {
                this.salesforceLoginUrlField = value;
            }
        }
        
        /// <remarks/>
        public string samlEntityId {
            get {
                return this.samlEntityIdField;
            }
            set {
                this.samlEntityIdField = value;
            }
        }
        
        /// <remarks/>
        public string samlJitHandlerId {
            get {
                return this.samlJitHandlerIdField;
            }
            set {
                this.samlJitHandlerIdField = value;
            }
        }
        
        /// <remarks/>
        public SamlType samlVersion {
            get {
                return this.samlVersionField;
            }
            set {
                this.samlVersionField = value;
            }
        }
        
        /// <remarks/>
        public bool userProvisioning {
            get {
                return this.userProvisioningField;
            }
            set {
                this.userProvisioningField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userProvisioningSpecified {
            get {
                return this.userProvisioningFieldSpecified;
            }
            set {
                this.userProvisioningFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string validationCert {
            get {
                return this.validationCertField;
            }
            set {
                this.validationCertField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Role))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Territory))]
    public class RoleOrTerritory : Metadata {
        
        private string caseAccessLevelField;
        
        private string contactAccessLevelField;
        
        private string descriptionField;
        
        private bool mayForecastManagerShareField;
        
        private bool mayForecastManagerShareFieldSpecified;
        
        private string nameField;
        
        private string opportunityAccessLevelField;
        
        /// <remarks/>
        public string caseAccessLevel {
            get {
                return this.caseAccessLevelField;
            }
            set {
                this.caseAccessLevelField = value;
            }
        }
        
        /// <remarks/>
        public string contactAccessLevel {
            get {
                return this.contactAccessLevelField;
            }
            set {
                this.contactAccessLevelField = value;
            }
        }
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool mayForecastManagerShare {
            get {
                return this.mayForecastManagerShareField;
            }
            set {
                this.mayForecastManagerShareField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mayForecastManagerShareSpecified {
            get {
                return this.mayForecastManagerShareFieldSpecified;
            }
            set {
                this.mayForecastManagerShareFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string opportunityAccessLevel {
            get {
                return this.opportunityAccessLevelField;
            }
            set {
                this.opportunityAccessLevelField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class Territory : RoleOrTerritory {
        
        private string accountAccessLevelField;
        
        private string parentTerritoryField;
        
        /// <remarks/>
        public string accountAccessLevel {
            get {
                return this.accountAccessLevelField;
            }
            set {
                this.accountAccessLevelField = value;
            }
        }
        
        /// <remarks/>
        public string parentTerritory {
            get {
                return this.parentTerritoryField;
            }
            set {
                this.parentTerritoryField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public class Role : RoleOrTerritory {
        
        private string parentRoleField;
        
        /// <remarks/>
        public string parentRole {
            get {
                return this.parentRoleField;
            }
            set {
                this.parentRoleField = value;
            }
        }
    }
}
