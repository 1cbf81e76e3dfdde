using System;
using System.Web.Mvc;

namespace FarPoint.Mvc.Spread
{
    /// <summary>
    /// Indicates the method is not a MVC Spread event.
    /// </summary>
    public sealed class NoMvcSpreadEventAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates the specified method is not event exposed on the spread specified by the group names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [CLSCompliant(false)]
    public sealed class MvcSpreadEventExcludeAttribute : Attribute
    {
        private string[] groupNames;

        /// <summary>
        /// Initialize a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadEventExcludeAttribute"/> class.
        /// </summary>
        /// <param name="groupNames">The array of spread's GroupName
        /// (which is specified in '<%= Html.Spread("ExampleSpreadID").GroupName("SpreadGroupName")... %>').
        /// This attribute indicates the specified method is not exposed on the specified spread.
        /// </param>
        /// <exception cref="System.ArgumentNullException">The group Names cannot be empty.</exception>
        public MvcSpreadEventExcludeAttribute(params string[] groupNames)
        {
            // Both null and an empty list are rejected with ArgumentNullException.
            if (groupNames == null || groupNames.Length == 0)
            {
                throw new ArgumentNullException("groupNames");
            }
            this.groupNames = groupNames;
        }

        internal string[] GroupNames
        {
            get { return this.groupNames; }
        }
    }

    /// <summary>
    /// Indicates the method is exposed to handle spread events.
    /// </summary>
    [CLSCompliant(false)]
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class MvcSpreadEventAttribute : Attribute
    {
        /// <summary>
        /// _group stays null for the constructors without a group, and that null marks the handler
        /// as global.
        /// </summary>
        private string _eventName;
        private string _group;

        private string[] _spreadIDs;

        /// <summary>
        /// Initializes a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadEventAttribute"/> class.
        /// </summary>
        /// <param name="eventName">The name of the spread event.</param>
        /// <param name="spreadIDs">The array of the internal spread ids.</param>
        public MvcSpreadEventAttribute(string eventName, string[] spreadIDs)
        {
            _eventName = eventName;
            _spreadIDs = spreadIDs;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadEventAttribute"/> class.
        /// </summary>
        /// <param name="eventName">The name of the spread event.</param>
        /// <param name="spreadID">The ID name of the spread.</param>
        public MvcSpreadEventAttribute(string eventName, string spreadID)
            : this(eventName, new string[] { spreadID })

        {
            // This check runs after the chained constructor, which has already wrapped the null in
            // an array.
            if (spreadID == null)
            {
                throw new ArgumentNullException("spreadID");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadEventAttribute"/> class.
        /// </summary>
        /// <param name="eventName">The name of the spread event.</param>
        /// <param name="group">The name of the event grouop.</param>
        /// <param name="spreadID">The ID name of the spread.</param>
        public MvcSpreadEventAttribute(string eventName, string group, string spreadID)
            : this(eventName, group, new string[] { spreadID })
        {
            if (spreadID == null)
            {
                throw new ArgumentNullException("spreadID");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadEventAttribute"/> class.
        /// </summary>
        /// <param name="eventName">The name of the spread event.</param>
        /// <param name="group">The name of the event grouop.</param>
        /// <param name="spreadIDs">The array of the internal spread ids.</param>
        public MvcSpreadEventAttribute(string eventName, string group, string[] spreadIDs)
            : this(eventName, spreadIDs)
        {
            // A null group is rejected because it would make the handler global.
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }
            _group = group;
        }

        internal string EventName
        {
            get { return this._eventName; }
        }

        internal string Group
        {
            get { return this._group; }
        }

        internal bool IsGlobalEvent
        {
            get { return this._group == null; }
        }


        internal string[] SpreadIDs
        {
            get { return _spreadIDs; }
        }
    }

    /// <summary>
    /// Specifies use of the MvcSpreadModelBinder.
    /// </summary>
    public class MvcSpreadAttribute : CustomModelBinderAttribute
    {
        /// <summary>
        /// One binder instance is shared by every binding that goes through this attribute.
        /// </summary>
        private MvcSpreadModelBinder binder;

        /// <summary>
        /// Initialize a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadAttribute"/> class.
        /// </summary>
        public MvcSpreadAttribute()
            : this(false)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadAttribute"/> class.
        /// </summary>
        /// <param name="create">whether to create spread instance</param>
        public MvcSpreadAttribute(bool create)
        {
            this.binder = new MvcSpreadModelBinder(create);
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadAttribute"/> class.
        /// </summary>
        /// <param name="group">the group</param>
        public MvcSpreadAttribute(string group)
            : this(group, false)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="FarPoint.Mvc.Spread.MvcSpreadAttribute"/> class.
        /// </summary>
        /// <param name="group">the group</param>
        /// <param name="create"> create</param>
        public MvcSpreadAttribute(string group, bool create)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }
            this.binder = new MvcSpreadModelBinder(group, create);
        }

        public override IModelBinder GetBinder()
        {
            return binder;
        }

    }
}
