/*
 * Abstract base that takes DataSettings in its constructor, throwing ArgumentNullException on
 * null, and leaves subclasses to build an IDataProvider through LoadDataProvider.
 */
using System;

namespace Zalrimex.Core.Data
{
    public abstract class BaseDataProviderManager
    {
        protected BaseDataProviderManager(DataSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            this.Settings = settings;
        }

        protected DataSettings Settings { get; private set; }

        public abstract IDataProvider LoadDataProvider();
    }
}
