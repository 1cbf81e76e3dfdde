/*
 * Serializable set of user search criteria, covering organization, code, account and name, each a
 * string property over a private field with no default value.
 */
using System;

namespace TALTELIO.Belraro.Model.Cond
{
    [Serializable]
    public class Base_UserCond
    {
        private string organizationId;
        private string userCode;
        private string userAccount;
        private string userName;

        /// <summary>
        /// The accessors store and return each value unchanged, with no trimming or validation, so
        /// a criterion that was never assigned reads as null.
        /// </summary>
        public string ORGANIZATION_ID { 
            get => this.organizationId;
            set => this.organizationId = value;
        }

        public string USER_CODE
        {
            get => this.userCode;
            set => this.userCode = value;
        }

        public string USER_ACCOUNT
        {
            get => this.userAccount;
            set => this.userAccount = value;
        }

        public string USER_NAME
        {
            get => this.userName;
            set => this.userName = value;
        }
    }
}
