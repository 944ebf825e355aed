// ------------------------------------------------------------------------------
// The <operation>CompletedEventHandler delegates and <operation>CompletedEventArgs classes that
// sugarsoap.cs names: each On<operation>OperationCompleted raises its event with
// (results, error, cancelled, userState) of the asynchronous call.
// ------------------------------------------------------------------------------

namespace SOLLAVEX.CRM.SugarCRM {
    public delegate void is_user_adminCompletedEventHandler(object sender, is_user_adminCompletedEventArgs e);
    
    public partial class is_user_adminCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the exception, cancelled flag and userState on to AsyncCompletedEventArgs, which
        /// exposes them as Error, Cancelled and UserState. Because the constructor is internal,
        /// only code inside this assembly can build these arguments, so a handler always receives
        /// them from the raising side.
        /// </summary>
        internal is_user_adminCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the login completion. A handler should test Cancelled and Error before
    /// anything else, because a cancelled or failed call has no answer worth reading.
    /// </summary>
    public delegate void loginCompletedEventHandler(object sender, loginCompletedEventArgs e);
    
    public partial class loginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// RaiseExceptionIfNecessary, inherited from AsyncCompletedEventArgs, throws a
        /// TargetInvocationException wrapping Error when Error is set, and an
        /// InvalidOperationException when Cancelled is true. A handler can call it as a single
        /// guard before it trusts the call's outcome.
        /// </summary>
        internal loginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the is_loopback completion. The sender is whatever object raises the event,
    /// and e carries the state of the finished call.
    /// </summary>
    public delegate void is_loopbackCompletedEventHandler(object sender, is_loopbackCompletedEventArgs e);
    
    public partial class is_loopbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// A null exception together with a false cancelled flag is how a successful completion
        /// reaches the handler. Any non-null exception makes Error non-null and marks the call as
        /// failed.
        /// </summary>
        internal is_loopbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the seamless_login completion. It follows the same (object sender, args e)
    /// shape as every other delegate in this namespace.
    /// </summary>
    public delegate void seamless_loginCompletedEventHandler(object sender, seamless_loginCompletedEventArgs e);
    
    public partial class seamless_loginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// The class is partial, so another declaration of the same class in this namespace may add
        /// members to it. The constructor itself adds nothing beyond what the base class stores.
        /// </summary>
        internal seamless_loginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_entry_list completion. ContactFinder.searchIn pages through Leads,
    /// Contacts and Accounts with the synchronous get_entry_list, so its lookups do not raise this
    /// event.
    /// </summary>
    public delegate void get_entry_listCompletedEventHandler(object sender, get_entry_listCompletedEventArgs e);
    
    public partial class get_entry_listCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// UserState returns the object given when the asynchronous call was started. This lets one
        /// handler tell apart several get_entry_list calls that are outstanding at the same time,
        /// for example one per module.
        /// </summary>
        internal get_entry_listCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_entry completion. ContactFinder.getContactById reads a single
    /// record through the synchronous get_entry, so click-to-dial lookups do not come through this
    /// delegate.
    /// </summary>
    public delegate void get_entryCompletedEventHandler(object sender, get_entryCompletedEventArgs e);
    
    public partial class get_entryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Cancelled is stored exactly as passed in. A true value means the call was stopped before
        /// it finished, whatever the exception argument holds.
        /// </summary>
        internal get_entryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_entries completion. Because every args class here derives from
    /// AsyncCompletedEventArgs, a method taking (object, AsyncCompletedEventArgs) can be bound to
    /// this delegate and to any of the others through parameter contravariance.
    /// </summary>
    public delegate void get_entriesCompletedEventHandler(object sender, get_entriesCompletedEventArgs e);
    
    public partial class get_entriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Like the other constructors in this namespace, it forwards only the last three arguments
        /// to the base class.
        /// </summary>
        internal get_entriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_entry completion. Subscribers attach with += on the matching event
    /// and detach with -=, as for any multicast delegate.
    /// </summary>
    public delegate void set_entryCompletedEventHandler(object sender, set_entryCompletedEventArgs e);
    
    public partial class set_entryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// The exception passed here becomes Error unchanged. A handler that rethrows it by hand
        /// loses the wrapping that RaiseExceptionIfNecessary would add.
        /// </summary>
        internal set_entryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_entries completion. When several handlers are attached, they run in
    /// the order they were added, and an exception in one stops the rest.
    /// </summary>
    public delegate void set_entriesCompletedEventHandler(object sender, set_entriesCompletedEventArgs e);
    
    public partial class set_entriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// userState may be null when the call was started without one. In that case UserState is
        /// null, and the handler cannot use it to tell calls apart.
        /// </summary>
        internal set_entriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_note_attachment completion.
    /// </summary>
    public delegate void set_note_attachmentCompletedEventHandler(object sender, set_note_attachmentCompletedEventArgs e);
    
    public partial class set_note_attachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Stores only the completion state, so the handler must get any further details of the
        /// call through other members or from its own captured state.
        /// </summary>
        internal set_note_attachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_note_attachment completion.
    /// </summary>
    public delegate void get_note_attachmentCompletedEventHandler(object sender, get_note_attachmentCompletedEventArgs e);
    
    public partial class get_note_attachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Forwards exception, cancelled and userState, in that order, to the
        /// AsyncCompletedEventArgs constructor, whose parameters take them in the same order.
        /// </summary>
        internal get_note_attachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the relate_note_to_module completion.
    /// </summary>
    public delegate void relate_note_to_moduleCompletedEventHandler(object sender, relate_note_to_moduleCompletedEventArgs e);
    
    public partial class relate_note_to_moduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// A completion with a cancelled flag of true and a null exception still reports Cancelled
        /// as true, so Error alone is not a sufficient success test.
        /// </summary>
        internal relate_note_to_moduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_related_notes completion.
    /// </summary>
    public delegate void get_related_notesCompletedEventHandler(object sender, get_related_notesCompletedEventArgs e);
    
    public partial class get_related_notesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Builds the arguments that the matching completion event hands to its subscribers.
        /// </summary>
        internal get_related_notesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the logout completion. A handler cleaning up after logout should still
    /// check Error, because a failed logout reaches it the same way as a successful one.
    /// </summary>
    public delegate void logoutCompletedEventHandler(object sender, logoutCompletedEventArgs e);
    
    public partial class logoutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// The base class fields are read-only after construction, so a handler cannot change what
        /// another handler sees in Error, Cancelled or UserState.
        /// </summary>
        internal logoutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_module_fields completion.
    /// </summary>
    public delegate void get_module_fieldsCompletedEventHandler(object sender, get_module_fieldsCompletedEventArgs e);
    
    public partial class get_module_fieldsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Forwards the completion state to the base class, as the other args classes do.
        /// </summary>
        internal get_module_fieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_available_modules completion.
    /// </summary>
    public delegate void get_available_modulesCompletedEventHandler(object sender, get_available_modulesCompletedEventArgs e);
    
    public partial class get_available_modulesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Internal, like every constructor here, so code outside the assembly can handle the event
        /// but never raise it with its own arguments.
        /// </summary>
        internal get_available_modulesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the update_portal_user completion.
    /// </summary>
    public delegate void update_portal_userCompletedEventHandler(object sender, update_portal_userCompletedEventArgs e);
    
    public partial class update_portal_userCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Carries the state of a finished update_portal_user call to its handlers.
        /// </summary>
        internal update_portal_userCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_user_id completion.
    /// </summary>
    public delegate void get_user_idCompletedEventHandler(object sender, get_user_idCompletedEventArgs e);
    
    public partial class get_user_idCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_user_idCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_user_team_id completion.
    /// </summary>
    public delegate void get_user_team_idCompletedEventHandler(object sender, get_user_team_idCompletedEventArgs e);
    
    public partial class get_user_team_idCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_user_team_idCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_server_time completion.
    /// </summary>
    public delegate void get_server_timeCompletedEventHandler(object sender, get_server_timeCompletedEventArgs e);
    
    public partial class get_server_timeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_server_timeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_gmt_time completion.
    /// </summary>
    public delegate void get_gmt_timeCompletedEventHandler(object sender, get_gmt_timeCompletedEventArgs e);
    
    public partial class get_gmt_timeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_gmt_timeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_sugar_flavor completion.
    /// </summary>
    public delegate void get_sugar_flavorCompletedEventHandler(object sender, get_sugar_flavorCompletedEventArgs e);
    
    public partial class get_sugar_flavorCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_sugar_flavorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_server_version completion.
    /// </summary>
    public delegate void get_server_versionCompletedEventHandler(object sender, get_server_versionCompletedEventArgs e);
    
    public partial class get_server_versionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_server_versionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_relationships completion.
    /// </summary>
    public delegate void get_relationshipsCompletedEventHandler(object sender, get_relationshipsCompletedEventArgs e);
    
    public partial class get_relationshipsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_relationshipsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_relationship completion, for one relationship. The
    /// set_relationships delegate that follows is its plural counterpart.
    /// </summary>
    public delegate void set_relationshipCompletedEventHandler(object sender, set_relationshipCompletedEventArgs e);
    
    public partial class set_relationshipCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal set_relationshipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_relationships completion.
    /// </summary>
    public delegate void set_relationshipsCompletedEventHandler(object sender, set_relationshipsCompletedEventArgs e);
    
    public partial class set_relationshipsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal set_relationshipsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_document_revision completion.
    /// </summary>
    public delegate void set_document_revisionCompletedEventHandler(object sender, set_document_revisionCompletedEventArgs e);
    
    public partial class set_document_revisionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal set_document_revisionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the search_by_module completion. It is kept separate from the search
    /// delegate further down, and a handler for one cannot be assigned where the other is expected.
    /// </summary>
    public delegate void search_by_moduleCompletedEventHandler(object sender, search_by_moduleCompletedEventArgs e);
    
    public partial class search_by_moduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal search_by_moduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_mailmerge_document completion.
    /// </summary>
    public delegate void get_mailmerge_documentCompletedEventHandler(object sender, get_mailmerge_documentCompletedEventArgs e);
    
    public partial class get_mailmerge_documentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_mailmerge_documentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_mailmerge_document2 completion. It is a distinct delegate type from
    /// the get_mailmerge_document handler above, even though the two signatures differ only in the
    /// args class.
    /// </summary>
    public delegate void get_mailmerge_document2CompletedEventHandler(object sender, get_mailmerge_document2CompletedEventArgs e);
    
    public partial class get_mailmerge_document2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_mailmerge_document2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_document_revision completion.
    /// </summary>
    public delegate void get_document_revisionCompletedEventHandler(object sender, get_document_revisionCompletedEventArgs e);
    
    public partial class get_document_revisionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_document_revisionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_campaign_merge completion.
    /// </summary>
    public delegate void set_campaign_mergeCompletedEventHandler(object sender, set_campaign_mergeCompletedEventArgs e);
    
    public partial class set_campaign_mergeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal set_campaign_mergeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_entries_count completion.
    /// </summary>
    public delegate void get_entries_countCompletedEventHandler(object sender, get_entries_countCompletedEventArgs e);
    
    public partial class get_entries_countCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_entries_countCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the set_entries_details completion.
    /// </summary>
    public delegate void set_entries_detailsCompletedEventHandler(object sender, set_entries_detailsCompletedEventArgs e);
    
    public partial class set_entries_detailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal set_entries_detailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the sync_get_modified_relationships completion.
    /// </summary>
    public delegate void sync_get_modified_relationshipsCompletedEventHandler(object sender, sync_get_modified_relationshipsCompletedEventArgs e);
    
    public partial class sync_get_modified_relationshipsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal sync_get_modified_relationshipsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_modified_entries completion.
    /// </summary>
    public delegate void get_modified_entriesCompletedEventHandler(object sender, get_modified_entriesCompletedEventArgs e);
    
    public partial class get_modified_entriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_modified_entriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_attendee_list completion.
    /// </summary>
    public delegate void get_attendee_listCompletedEventHandler(object sender, get_attendee_listCompletedEventArgs e);
    
    public partial class get_attendee_listCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_attendee_listCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the create_session completion.
    /// </summary>
    public delegate void create_sessionCompletedEventHandler(object sender, create_sessionCompletedEventArgs e);
    
    public partial class create_sessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal create_sessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the end_session completion.
    /// </summary>
    public delegate void end_sessionCompletedEventHandler(object sender, end_sessionCompletedEventArgs e);
    
    public partial class end_sessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal end_sessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the contact_by_email completion.
    /// </summary>
    public delegate void contact_by_emailCompletedEventHandler(object sender, contact_by_emailCompletedEventArgs e);
    
    public partial class contact_by_emailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal contact_by_emailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the get_contact_relationships completion.
    /// </summary>
    public delegate void get_contact_relationshipsCompletedEventHandler(object sender, get_contact_relationshipsCompletedEventArgs e);
    
    public partial class get_contact_relationshipsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal get_contact_relationshipsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the user_list completion.
    /// </summary>
    public delegate void user_listCompletedEventHandler(object sender, user_listCompletedEventArgs e);
    
    public partial class user_listCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal user_listCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the search completion. It is separate from the search_by_module delegate
    /// above.
    /// </summary>
    public delegate void searchCompletedEventHandler(object sender, searchCompletedEventArgs e);
    
    public partial class searchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal searchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the track_email completion.
    /// </summary>
    public delegate void track_emailCompletedEventHandler(object sender, track_emailCompletedEventArgs e);
    
    public partial class track_emailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal track_emailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the create_contact completion. The create_lead, create_account,
    /// create_opportunity and create_case delegates below follow the same shape, each with its own
    /// args class.
    /// </summary>
    public delegate void create_contactCompletedEventHandler(object sender, create_contactCompletedEventArgs e);
    
    public partial class create_contactCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal create_contactCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the create_lead completion.
    /// </summary>
    public delegate void create_leadCompletedEventHandler(object sender, create_leadCompletedEventArgs e);
    
    public partial class create_leadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal create_leadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the create_account completion.
    /// </summary>
    public delegate void create_accountCompletedEventHandler(object sender, create_accountCompletedEventArgs e);
    
    public partial class create_accountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal create_accountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the create_opportunity completion.
    /// </summary>
    public delegate void create_opportunityCompletedEventHandler(object sender, create_opportunityCompletedEventArgs e);
    
    public partial class create_opportunityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Passes the completion state to AsyncCompletedEventArgs.
        /// </summary>
        internal create_opportunityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Handler type for the create_case completion, the last of the per-operation delegates in this
    /// namespace.
    /// </summary>
    public delegate void create_caseCompletedEventHandler(object sender, create_caseCompletedEventArgs e);
    
    public partial class create_caseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// As with every class here, Error, Cancelled and UserState are the only state a
        /// create_case handler receives from these arguments.
        /// </summary>
        internal create_caseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
}
