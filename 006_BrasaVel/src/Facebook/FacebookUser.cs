using System;
using Xamarin.Facebook;

namespace BrasaVel.Facebook
{
    /// <summary>
    /// Plain holder for one Facebook account; the Android manager fills it for the signed-in user
    /// and for each friend, where only id and name are set.
    /// </summary>
    public class FacebookUser
    {
        /// <summary>
        /// Only set for the signed-in user; friend entries keep the empty default.
        /// </summary>
        public string accessToken;
        /// <summary>
        /// The Facebook ID for the user. This ID is unique to the app and 
        /// cannot be used on other apps. 
        /// </summary>
        public string id;

        /// <summary>
        /// The users list email address. This field will only be returned if 
        /// the user explicitly grants the 'email' permission. 
        /// </summary>
        public string email;

        /// <summary>
        /// The user's first name.
        /// </summary>
        public string firstName;

        /// <summary>
        /// The user's middle name.
        /// </summary>
        public string middleName;

        /// <summary>
        /// The user's last name.
        /// </summary>
        public string lastName;

        public string name;


        /// <summary>
        /// Every field starts as an empty string rather than null, so readers can compare or
        /// concatenate without null checks.
        /// </summary>
        public FacebookUser()
        {
            accessToken = "";
            id = "";
            email = "";
            firstName = "";
            middleName = "";
            lastName = "";
            name = "";

        }

        /// <summary>
        /// The _userName argument is accepted but never stored; name comes from _name.
        /// </summary>
        public FacebookUser(String _accessToken, String _id, String _email, String _userName, String _firstName, String _middleName, String _lastName, String _name)
        {

            accessToken = _accessToken;
            id = _id;
            email = _email;
            firstName = _firstName;
            middleName = _middleName;
            lastName = _lastName;
            name = _name;

        }


    }

}
