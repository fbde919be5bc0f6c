/*
 * Defines the resource hierarchy: a shared null sentinel that loaders return when they find
 * nothing, and a generic base that receives its identifier and data after construction. Setup
 * stores the UID before calling the subclass's Initialize, so Initialize can already read UID.
 */
using System;


namespace Skyhook.Resources
{
    #region Resource Classes

    public abstract class ResourceBase : IDisposable
    {
        /// <summary>
        /// One shared instance; the loading code tests IsNull rather than comparing with null.
        /// </summary>
        public static readonly ResourceBase Null = new ResourceNull();

        public abstract string UID { get; }
        public ResourceBase() { }
        public virtual void Dispose() { }
        public virtual bool IsNull() { return false; }
    }

    sealed class ResourceNull : ResourceBase
    {
        public ResourceNull() : base() { }

        public override string UID { get { return ResourcesSystem.NullAsset; } }
        public override bool IsNull() { return true; }

    }

    public abstract class Resource<T> : ResourceBase where T : ResourceData
    {
        string _UID;

        public Resource() : base() { }

        public override string UID { get { return _UID; } }

        /// <summary>
        /// Needed because the new() constraint only allows a parameterless constructor, so identity
        /// and data arrive afterwards from the loader in this assembly.
        /// </summary>
        internal void Setup(string uid, T data)
        {
            _UID = uid;
            Initialize(data);
        }

        #region Resource Methods

        protected abstract void Initialize(T data);

        #endregion

    }

    #endregion

}
