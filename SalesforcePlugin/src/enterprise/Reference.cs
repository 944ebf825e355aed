namespace SOLLAVEX.CRM.enterprise {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Task))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserProvisioningLog))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserProvisioningConfig))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserProvMockTarget))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserProvAccountStaging))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserProvAccount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserPreference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserPackageLicense))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserLogin))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserListViewCriterion))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserListView))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserAppMenuItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserAppMenuCustomizationShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserAppMenuCustomization))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UndecidedEventRelation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAssignment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Topic))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ThirdPartyAccountLink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPriority))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StreamingChannelShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StreamingChannel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SolutionStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SolutionHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SiteHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetupEntityAccess))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetupAuditTrail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SelfServiceUser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SecureAgentPluginProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SecureAgentPlugin))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SecureAgentsCluster))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SecureAgent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchPromotionRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Scontrol))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SamlSsoConfig))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Report))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipDomain))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecentlyViewed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueueSobject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PushTopic))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Product2History))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessInstanceWorkitem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessInstanceStep))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessInstanceNode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessNode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessInstanceHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessInstance))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pricebook2History))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlatformCachePartitionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlatformCachePartition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlatformAction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PicklistValueInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PermissionSetLicenseAssign))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PermissionSetAssignment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Period))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartnerRole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Partner))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackageLicense))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Organization))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrgWideEmailAddress))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityStage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserProvisioningRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityPartner))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PricebookEntry))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityLineItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityFieldHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityContactRole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityCompetitor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpenActivity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectPermissions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OauthToken))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoteAndAttachment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserProvisioningRequestShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedCredential))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileDeviceRegistrar))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MatchingRuleItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MatchingRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MailmergeTemplate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MacroShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MacroInstruction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MacroHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Macro))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LookedUpFromActivity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LoginIp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListViewChartInstance))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListViewChart))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListView))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeadStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeadShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeadHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstalledMobileApp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IdeaComment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Idea))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Holiday))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupMember))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Group))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PermissionSetLicense))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GrantedByLicense))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ForecastShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowInterviewShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowInterview))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FiscalYearSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PermissionSet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldPermissions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExternalDataUserAuth))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StaticResource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExternalDataSource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventRelation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventLogFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserFieldAccess))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityParticle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserEntityAccess))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Publisher))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailTemplate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailServicesFunction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailServicesAddress))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailDomainKey))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DuplicateRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DuplicateRecordSet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DuplicateRecordItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Site))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DomainSite))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Domain))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentAttachmentMap))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Document))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeclinedEventRelation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DashboardComponent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Folder))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Dashboard))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPermissionDependency))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPermission))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomObjectUserLicenseMetrics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CronTrigger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CronJobDetail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CorsWhitelistEntry))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractContactRole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConnectedApplication))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Community))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CombinedAttachment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClientBrowser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CategoryNode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CategoryData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseTeamTemplateRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseTeamTemplate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseTeamTemplateMember))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseTeamRole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseTeamMember))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Solution))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseSolution))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseContactRole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CaseComment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Case))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CampaignShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CampaignMemberStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Lead))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CampaignMember))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCenter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BusinessProcess))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BusinessHours))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BrandTemplate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundOperation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LoginHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LoginGeo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthSession))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthProvider))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthConfigProviders))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthConfig))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuraDefinitionBundle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuraDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Attachment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AssignmentRule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AssetHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Product2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Asset))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contract))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Approval))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AppMenuItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexTrigger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsyncApexJob))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexTestResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexTestQueueItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexPage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexLog))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexEmailNotification))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexComponent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApexClass))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AdditionalNumber))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionLinkTemplate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionLinkGroupTemplate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pricebook2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Campaign))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Opportunity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountPartner))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountContactRole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecordType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Name))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Event))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserRole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserLicense))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Profile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contact))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserRecordAccess))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Account))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(User))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AcceptedEventRelation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AggregateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunityShare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Note))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WebLink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Vote))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserShare))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public partial class sObject {
        
        private string[] fieldsToNullField;
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fieldsToNull", IsNullable=true)]
        public string[] fieldsToNull {
            get {
                return this.fieldsToNullField;
            }
            set {
                this.fieldsToNullField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public partial class WebLink : sObject {
        
        private User createdByField;
        
        private string createdByIdField;
        
        private System.Nullable<System.DateTime> createdDateField;
        
        private bool createdDateFieldSpecified;
        
        private string descriptionField;
        
        private string displayTypeField;
        
        private string encodingKeyField;
        
        private System.Nullable<bool> hasMenubarField;
        
        private bool hasMenubarFieldSpecified;
        
        private System.Nullable<bool> hasScrollbarsField;
        
        private bool hasScrollbarsFieldSpecified;
        
        private System.Nullable<bool> hasToolbarField;
        
        private bool hasToolbarFieldSpecified;
        
        private System.Nullable<int> heightField;
        
        private bool heightFieldSpecified;
        
        private System.Nullable<bool> isProtectedField;
        
        private bool isProtectedFieldSpecified;
        
        private System.Nullable<bool> isResizableField;
        
        private bool isResizableFieldSpecified;
        
        private User lastModifiedByField;
        
        private string lastModifiedByIdField;
        
        private System.Nullable<System.DateTime> lastModifiedDateField;
        
        private bool lastModifiedDateFieldSpecified;
        
        private string linkTypeField;
        
        private string masterLabelField;
        
        private string nameField;
        
        private string namespacePrefixField;
        
        private string openTypeField;
        
        private string pageOrSobjectTypeField;
        
        private string positionField;
        
        private System.Nullable<bool> requireRowSelectionField;
        
        private bool requireRowSelectionFieldSpecified;
        
        private string scontrolIdField;
        
        private System.Nullable<bool> showsLocationField;
        
        private bool showsLocationFieldSpecified;
        
        private System.Nullable<bool> showsStatusField;
        
        private bool showsStatusFieldSpecified;
        
        private System.Nullable<System.DateTime> systemModstampField;
        
        private bool systemModstampFieldSpecified;
        
        private string urlField;
        
        private System.Nullable<int> widthField;
        
        private bool widthFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public User CreatedBy {
            get {
                return this.createdByField;
            }
            set {
                this.createdByField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CreatedById {
            get {
                return this.createdByIdField;
            }
            set {
                this.createdByIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> CreatedDate {
            get {
                return this.createdDateField;
            }
            set {
                this.createdDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CreatedDateSpecified {
            get {
                return this.createdDateFieldSpecified;
            }
            set {
                this.createdDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DisplayType {
            get {
                return this.displayTypeField;
            }
            set {
                this.displayTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EncodingKey {
            get {
                return this.encodingKeyField;
            }
            set {
                this.encodingKeyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> HasMenubar {
            get {
                return this.hasMenubarField;
            }
            set {
                this.hasMenubarField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasMenubarSpecified {
            get {
                return this.hasMenubarFieldSpecified;
            }
            set {
                this.hasMenubarFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> HasScrollbars {
            get {
                return this.hasScrollbarsField;
            }
            set {
                this.hasScrollbarsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasScrollbarsSpecified {
            get {
                return this.hasScrollbarsFieldSpecified;
            }
            set {
                this.hasScrollbarsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> HasToolbar {
            get {
                return this.hasToolbarField;
            }
            set {
                this.hasToolbarField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasToolbarSpecified {
            get {
                return this.hasToolbarFieldSpecified;
            }
            set {
                this.hasToolbarFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsProtected {
            get {
                return this.isProtectedField;
            }
            set {
                this.isProtectedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsProtectedSpecified {
            get {
                return this.isProtectedFieldSpecified;
            }
            set {
                this.isProtectedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsResizable {
            get {
                return this.isResizableField;
            }
            set {
                this.isResizableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsResizableSpecified {
            get {
                return this.isResizableFieldSpecified;
            }
            set {
                this.isResizableFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public User LastModifiedBy {
            get {
                return this.lastModifiedByField;
            }
            set {
                this.lastModifiedByField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LastModifiedById {
            get {
                return this.lastModifiedByIdField;
            }
            set {
                this.lastModifiedByIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastModifiedDateSpecified {
            get {
                return this.lastModifiedDateFieldSpecified;
            }
            set {
                this.lastModifiedDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LinkType {
            get {
                return this.linkTypeField;
            }
            set {
                this.linkTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MasterLabel {
            get {
                return this.masterLabelField;
            }
            set {
                this.masterLabelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NamespacePrefix {
            get {
                return this.namespacePrefixField;
            }
            set {
                this.namespacePrefixField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OpenType {
            get {
                return this.openTypeField;
            }
            set {
                this.openTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PageOrSobjectType {
            get {
                return this.pageOrSobjectTypeField;
            }
            set {
                this.pageOrSobjectTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> RequireRowSelection {
            get {
                return this.requireRowSelectionField;
            }
            set {
                this.requireRowSelectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequireRowSelectionSpecified {
            get {
                return this.requireRowSelectionFieldSpecified;
            }
            set {
                this.requireRowSelectionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ScontrolId {
            get {
                return this.scontrolIdField;
            }
            set {
                this.scontrolIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ShowsLocation {
            get {
                return this.showsLocationField;
            }
            set {
                this.showsLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowsLocationSpecified {
            get {
                return this.showsLocationFieldSpecified;
            }
            set {
                this.showsLocationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ShowsStatus {
            get {
                return this.showsStatusField;
            }
            set {
                this.showsStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowsStatusSpecified {
            get {
                return this.showsStatusFieldSpecified;
            }
            set {
                this.showsStatusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> SystemModstamp {
            get {
                return this.systemModstampField;
            }
            set {
                this.systemModstampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemModstampSpecified {
            get {
                return this.systemModstampFieldSpecified;
            }
            set {
                this.systemModstampFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
    }
}
