// Stand-in for the Volo.Abp.Localization and Volo.Abp.UI packages, which no registry here serves: the
// resource registry that the Masterdata modules configure and the shared UI resource type.
using System;
using System.Collections.Generic;

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new LocalizationResourceDictionary();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>(string defaultCultureName)
        {
            var resource = new LocalizationResource();
            Add(typeof(TResource), resource);
            return resource;
        }

        public LocalizationResource Get<TResource>()
        {
            return this[typeof(TResource)];
        }
    }

    public class LocalizationResource
    {
        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            return this;
        }
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource
    {
    }
}
