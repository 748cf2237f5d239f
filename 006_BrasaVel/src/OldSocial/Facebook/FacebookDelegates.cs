/*
 * Routes Facebook actions through a pluggable handler. FacebookHandler declares every operation as
 * a virtual no-op that a platform subclass overrides. FacebookManager keeps one shared instance
 * that must be given a handler through Initialise, after which each public call forwards to it;
 * until then each call returns without doing anything and its callback never runs. The data
 * classes carry wall-post, request and user fields, and FacebookDelegates names the callback
 * shapes that handlers answer through.
 */
using Spring.Comms;
using System;
using System.Collections.Generic;
using BrasaVel.ServerQuery;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;
using TRC_Helper;
using TRC_Helper.MessageRenderer;
using BrasaVel.ServerQuery.SubAccounts;
using BrasaVel.Friends;
using Spring.DataBinding.Data;

namespace OldSocial.Facebook {
    /// <summary>
    /// Every member is a virtual no-op, so a subclass overrides only the operations its platform
    /// supports; the base HasOpenSession reports false and GetCachedAccessToken returns null.
    /// </summary>
    public abstract class FacebookHandler
    {
        public virtual void Login(FacebookDelegates.OnLoginCompleted onLoginCompleteCallback)
        {
			
        }
		
		public virtual void TryOpenActiveSession()
		{
		}
		
        public virtual void Logout()
        {
        }
		
		public virtual bool HasOpenSession(){ return false; }
		public virtual string GetCachedAccessToken(){ return null; }
		
        public virtual void PostMessageOnWall(FacebookPostData postData, FacebookDelegates.OnShareComplete onRequestCompleteCallback)
        {
        }
		
		public virtual void RetrievePlayerInformationAsync(FacebookDelegates.OnRetrievePlayerInformationComplete onRetrievePlayerInfoCallback)
		{
		}
		
		public virtual void OpenFriendPicker(bool allowMultiSelect, HashSet<string> friendsIDMask, FacebookDelegates.OnRetrieveListOfUsers onFriendPickerSelectionCompleteCallback)
		{
		}

		/// <summary>
		/// FacebookManager calls only the other overload; this one puts the callback first and
		/// defaults to multi-select with no mask.
		/// </summary>
		public virtual void OpenFriendPicker(FacebookDelegates.OnRetrieveListOfUsers onFriendPickerSelectionCompleteCallback, bool _allowMultiSelect = true, HashSet<string> friendsIDMask = null)
		{
		}
		
        public virtual void SendRequest(FacebookRequestData requestData, FacebookDelegates.OnShareComplete onRequestCompleteCallback)
        {
        }
		
		public virtual void RetrieveAllPendingRequests(FacebookDelegates.OnRetrieveRequestsComplete onRetrievePendingRequestsCallback)
		{
		}

		public virtual void HandleIncomingFBRequest(string _requestID, FacebookDelegates.OnRetrieveRequestsComplete onRetrievePendingRequestsCallback)
		{
		}

		public virtual void HandleMultipleIncomingFBRequests(List<string> _requestIDs, FacebookDelegates.OnRetrieveRequestsComplete onRetrieveRequestsCallback)
		{
		}
		
        public virtual void DeleteFBRequest(string _requestID, FacebookDelegates.OnRetrieveRequestsComplete onRetrievePendingRequestsCallback)
        {
        }
    }
	
	/// <summary>
	/// This class holds the post data that can be posted by the user to facebook.
	/// Should be used when using the POSTONWALL API
	/// </summary>
	public class FacebookPostData
	{
		public string _name;
		public string _description;
		public string _link;
		public string _image;
		public string _caption;
		
		/// <summary>
		/// Private, so a post can only be made through the five-field constructor.
		/// </summary>
		private FacebookPostData(){}
		public FacebookPostData(string name, string description , string link , string image, string caption)
		{
			_name = name;
			_description = description;
			_link = link;
			_image = image;
			_caption = caption;
		}
	}
	
	/// <summary>
	/// This class holds the data that can be sent via Facebook Requests
	/// Should be used when using the SENDREQUEST API
	/// </summary>
	public class FacebookRequestData
	{
		/// <summary>
		/// No constructor sets _name, so it stays null unless assigned directly.
		/// </summary>
		public string _name;
		public string _id;
		/// <summary>
		/// Defaults to an empty string so the dictionary-only constructor leaves a non-null
		/// message.
		/// </summary>
		public string _message = "";
		/// <summary>
		/// Each constructor copies the given dictionary, so later changes by the caller do not
		/// reach the request; a null dictionary makes the Dictionary constructor throw
		/// ArgumentNullException.
		/// </summary>
		public System.Collections.Generic.Dictionary<string,string> _extraData;
		
		public FacebookRequestData(System.Collections.Generic.Dictionary<string, string> extraData)
		{
			_extraData = new System.Collections.Generic.Dictionary<string, string>(extraData);
		}
		
		public FacebookRequestData(string message, System.Collections.Generic.Dictionary<string, string> extraData)
		{
			_extraData = new System.Collections.Generic.Dictionary<string, string>(extraData);
			_message = message;
		}
		
		public FacebookRequestData(string message, string recipientID, System.Collections.Generic.Dictionary<string, string> extraData)
		{
			_extraData = new System.Collections.Generic.Dictionary<string, string>(extraData);
			_message = message;
			_id = recipientID;
		}
	}

	/// <summary>
	/// This class contains the data for requests sent by the user
	/// </summary>
	public class FacebookRequestResponseData
	{
		public System.Collections.Generic.Dictionary<string,string> facebookExtraData;
		/// <summary>
		/// Unlike FacebookRequestData, every text field here comes straight from the constructor
		/// arguments.
		/// </summary>
		public string facebookName, facebookID, requestID, facebookMessage;

		public FacebookRequestResponseData(string name, string id, string fbRequestID, string fbMessage, System.Collections.Generic.Dictionary<string, string> data)
		{
			facebookName = name;
			facebookID = id;
			requestID = fbRequestID;
			facebookMessage = fbMessage;
			// The dictionary is copied, so a null data argument throws.
			facebookExtraData = new System.Collections.Generic.Dictionary<string, string>(data);
		}
	}

	public class FacebookManagerException : Exception
	{
		/// <summary>
		/// Always returns this fixed text.
		/// </summary>
		public override string Message {
			get {
				return "Facebook Manager not initialised properly!";
			}
		}
	}
	
	/// <summary>
	/// Facebook singleton manager.
	/// </summary>
	public class FacebookManager
	{
		/// <summary>
		/// The shared instance, created when the class is initialised.
		/// </summary>
		public static FacebookManager mInstance = new FacebookManager();
		public int getPlayerInfoTimeoutInMilliseconds = 6000;
		private FacebookHandler handler;
		private bool initialised = false;
		
		public bool fbSessionActive = false;
		
		public bool IsInitialized 
		{
			get{
				// Both conditions are needed: the flag shows Initialise ran, and the handler check
				// rejects a null handler passed to it.
				return initialised == true && handler != null;
			}
		}
		
		public void Initialise(FacebookHandler _handler)
		{
			// The handler goes to the shared instance but the flag goes to this one, so call
			// Initialise through mInstance or IsInitialized stays false on one of them.
			mInstance.handler = _handler;
			initialised = true;
		}
		
		FacebookUser PlayerFBData;
		/// <summary>
		/// A plain get/set holder; nothing in this class fills it.
		/// </summary>
		public FacebookUser PlayerUserData
		{
			get { return PlayerFBData;}
			set {PlayerFBData = value;}
		}
		
		/// <summary>
		/// Logs in with the specified callback.
		/// </summary>
		/// <param name="onLoginCallback">On login callback.</param>
		public void Login(FacebookDelegates.OnLoginCompleted onLoginCallback)
		{
			if(IsInitialized == true)
			{
				handler.Login(onLoginCallback);
			}
		}
		
		/// <summary>
		/// Logout this instance.
		/// </summary>
		public void Logout()
		{
			if(IsInitialized == true)
			{
				handler.Logout();
			}
		}
		
		public void TryRestoreActiveSession()
		{
			if(IsInitialized == true)
			{
				handler.TryOpenActiveSession();
			}
		}
		
		public void PostToWall(FacebookPostData postData, FacebookDelegates.OnShareComplete onShareComplete)
		{
			if(IsInitialized == true)
			{
				handler.PostMessageOnWall(postData, onShareComplete);
			}
		}
		
		public bool HasOpenSession()
		{
			// The && short-circuits, so the handler is not touched when the manager is not
			// initialised.
			return (IsInitialized == true && handler.HasOpenSession());
		}
		
		public void GetPlayerInformationAsync(FacebookDelegates.OnRetrievePlayerInformationComplete onRetrievePlayerInfoCallback)
		{
			if(IsInitialized == true)
			{
				handler.RetrievePlayerInformationAsync(onRetrievePlayerInfoCallback);
			}
		}
		
		public void OpenFriendPicker(bool allowMultiSelect , HashSet<string> friendsIDMask, FacebookDelegates.OnRetrieveListOfUsers onRetrieveFriendPickerSelectionCallback)
		{
			if(IsInitialized == true)
			{
				handler.OpenFriendPicker(allowMultiSelect, friendsIDMask, onRetrieveFriendPickerSelectionCallback);
			}
		}
		
		public void SendRequest(FacebookRequestData requestData, FacebookDelegates.OnShareComplete onSendRequestCallback)
		{
			if(IsInitialized == true)
			{
				handler.SendRequest(requestData, onSendRequestCallback);
			}
		}
		
		public void GetAllPendingRequests(FacebookDelegates.OnRetrieveRequestsComplete onGetPendingRequestsCallback)
		{
			if(IsInitialized == true)
			{
				handler.RetrieveAllPendingRequests(onGetPendingRequestsCallback);
			}
		}
		
		public void DeleteRequest(string requestID)
		{
			if(IsInitialized == true)
			{
				// Unlike the other forwarders it passes no callback, so the handler receives null
				// and the outcome is not reported back.
				handler.DeleteFBRequest(requestID, null);
			}
		}
	}
	
	public class FacebookUser
	{
		public FacebookUser()
        {
			// Every field is set to an empty string, so a blank user has no null fields.
			accessToken = "";
            id = "";
			email = "";
			userName = "";
			firstName = "";
			middleName = "";
			lastName = "";
			name = "";
		}

        /// <summary>
        /// Arguments are stored as given, nulls included.
        /// </summary>
        public FacebookUser(string _accessToken, string _id, string _email, string _userName, string _firstName, string _middleName, string _lastName, string _name)
        {
			accessToken = _accessToken;
            id = _id;
			email = _email;
			userName = _userName;
			firstName = _firstName;
			middleName = _middleName;
			lastName = _lastName;
			name = _name;
		}
        public string accessToken;
        public string id;
        public string email;
        public string userName;
        public string firstName;
        public string middleName;
        public string lastName;
        public string name;
	}

	/// <summary>
	/// Callback signatures of the handler-based Facebook API.
	/// </summary>
	public static class FacebookDelegates
	{
		public delegate void OnLoginCompleted(bool success);
		public delegate void OnShareComplete(bool success);
		public delegate void OnRetrievePlayerInformationComplete(FacebookUser user);
		/// <summary>
		/// Carries friend-picker results, where several users may be selected.
		/// </summary>
		public delegate void OnRetrieveListOfUsers(List<FacebookUser> users);
		/// <summary>
		/// Shared by the pending-request, incoming-request and delete operations of
		/// FacebookHandler.
		/// </summary>
		public delegate void OnRetrieveRequestsComplete(List<FacebookRequestResponseData> requests);
	}
}
