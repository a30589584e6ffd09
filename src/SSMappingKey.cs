/*
 * A value key that pairs a view name with a parent entity ID. Two keys are equal when both parts
 * match, with ViewName compared ordinally and case-sensitively, and only keys of exactly the same
 * runtime type can be equal.
 */
using System;

namespace DorriDor
{
    public class SSMappingKey : IEquatable<SSMappingKey>
    {
        public object ParentEntityID { get; }
        public string ViewName { get; }

        public SSMappingKey(string viewName, object entityID)
        {
            ViewName = viewName;
            ParentEntityID = entityID;
        }

        public bool Equals(SSMappingKey other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Equals(ParentEntityID, other.ParentEntityID) &&
                string.Equals(ViewName, other.ViewName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            return Equals((SSMappingKey)obj);
        }

        /// <summary>
        /// The hash is taken from SSCDHelper.GetMd5Sum over ParentEntityID.ToString() and ViewName.
        /// A null ParentEntityID throws a NullReferenceException here, so a key needs one before it
        /// is hashed.
        /// </summary>
        public override int GetHashCode() =>
            SSCDHelper.GetMd5Sum(ParentEntityID.ToString(), ViewName)
                .GetHashCode();
    }
}
