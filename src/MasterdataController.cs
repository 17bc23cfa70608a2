/*
 * Base class for the module's API controllers that makes their localized text come from
 * MasterdataResource.
 */
using Melteria.Masterdata.Localization;
using Volo.Abp.AspNetCore.Mvc;

namespace Melteria.Masterdata;

public abstract class MasterdataController : AbpControllerBase
{
    protected MasterdataController()
    {
        LocalizationResource = typeof(MasterdataResource);
    }
}
