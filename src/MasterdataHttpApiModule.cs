/*
 * Registers this assembly's controllers with MVC and makes the module's localization resource fall
 * back to the shared UI texts.
 */
using Localization.Resources.AbpUi;
using Melteria.Masterdata.Localization;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace Melteria.Masterdata;

[DependsOn(
    typeof(MasterdataApplicationContractsModule),
    typeof(AbpAspNetCoreMvcModule))]
public class MasterdataHttpApiModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // This runs in PreConfigureServices so that MVC discovers the controllers in this
            // assembly. The IfNotExists form avoids adding the same part twice.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(MasterdataHttpApiModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            // With AbpUiResource as a base type, keys that are missing from MasterdataResource
            // resolve from the common UI texts.
            options.Resources
                .Get<MasterdataResource>()
                .AddBaseTypes(typeof(AbpUiResource));
        });
    }
}
