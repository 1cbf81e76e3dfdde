/*
 * Plain holder that ties a user ID to a space name and space ID, with a flag marking the user as
 * admin of that space.
 */
namespace TALTELIO.Belraro.Model
{
    public class Base_UserSpaceInfo
    {
        /// <summary>
        /// The string fields start as empty strings rather than null, so a fresh instance reads
        /// back empty text until set, though assigning null still stores null.
        /// </summary>
        private string userId = "";
        /// <summary>
        /// 用户ID，外键
        /// </summary>
        public string UserId
        {
            set { userId = value; }
            get { return userId; }
        }

        private string spaceName = "";
        /// <summary>
        /// 表名，内键
        /// </summary>
        public string SpaceName
        {
            set { spaceName = value; }
            get { return spaceName; }
        }

        private string spaceId = "";
        /// <summary>
        /// SpaceId
        /// </summary>
        public string SpaceId
        {
            set { spaceId = value; }
            get { return spaceId; }
        }

        /// <summary>
        /// The admin flag starts false, so a user counts as non-admin unless a caller sets it.
        /// </summary>
        private bool isAdmin = false;
        public bool IsAdmin
        {
            set { isAdmin = value; }
            get { return isAdmin; }
        }

    }
}
