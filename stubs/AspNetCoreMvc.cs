// Stand-in for the Volo.Abp.AspNetCore.Mvc package, which no registry here serves: the controller base
// class, the MVC module and the parts of ABP's MVC behaviour that the Masterdata controllers rely on.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Content;
using Volo.Abp.ExceptionHandling;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc
{
    /// <summary>
    /// This stub only adds LocalizationResource; ABP's AbpControllerBase also provides services
    /// such as CurrentUser and the localizer L.
    /// </summary>
    public abstract class AbpControllerBase : ControllerBase
    {
        public Type LocalizationResource { get; set; }
    }

    public class AbpAspNetCoreMvcModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var mvcBuilder = context.Services.AddControllers(options =>
            {
                options.ModelBinderProviders.Insert(0, new RemoteStreamContentModelBinder());
                options.Conventions.Add(new JsonBodyConvention());
                options.Filters.Add(new AbpMvcFilter());
                options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true;
            });
            context.Services.ExecutePreConfiguredActions(mvcBuilder);
        }
    }

    internal class RemoteStreamContentModelBinder : IModelBinderProvider, IModelBinder
    {
        public IModelBinder GetBinder(ModelBinderProviderContext context)
        {
            return context.Metadata.ModelType == typeof(IRemoteStreamContent) ? this : null;
        }

        public async Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var request = bindingContext.HttpContext.Request;
            var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files.FirstOrDefault() : null;
            if (file != null)
            {
                bindingContext.Result = ModelBindingResult.Success(
                    new RemoteStreamContent(file.OpenReadStream(), file.FileName, file.ContentType));
            }
        }
    }

    internal class JsonBodyConvention : IActionModelConvention
    {
        public void Apply(ActionModel action)
        {
            var methods = action.Attributes.OfType<IActionHttpMethodProvider>().SelectMany(a => a.HttpMethods);
            if (!methods.Any(m => m == "POST" || m == "PUT"))
            {
                return;
            }

            var parameter = action.Parameters.FirstOrDefault(p =>
                p.BindingInfo?.BindingSource == null &&
                p.ParameterType != typeof(IRemoteStreamContent) &&
                !TypeDescriptor.GetConverter(p.ParameterType).CanConvertFrom(typeof(string)));
            if (parameter != null)
            {
                parameter.BindingInfo = BindingInfo.GetBindingInfo(new object[] { new FromBodyAttribute() });
            }
        }
    }

    internal class AbpMvcFilter : IActionFilter, IExceptionFilter, IResultFilter
    {
        public void OnActionExecuting(ActionExecutingContext context)
        {
            // Invalid models get ASP.NET Core's ValidationProblemDetails here, not ABP's error
            // response with an error object and validationErrors.
            if (!context.ModelState.IsValid)
            {
                context.Result = new BadRequestObjectResult(new ValidationProblemDetails(context.ModelState));
            }
        }

        public void OnActionExecuted(ActionExecutedContext context)
        {
        }

        public void OnException(ExceptionContext context)
        {
            // Only business and user-friendly exceptions become a 403 with code and message; other
            // exceptions pass through unhandled here, whereas ABP's filter turns every exception
            // into its error response.
            if (context.Exception is IBusinessException or IUserFriendlyException)
            {
                var error = new { code = (context.Exception as IHasErrorCode)?.Code, message = context.Exception.Message };
                context.Result = new ObjectResult(new { error }) { StatusCode = 403 };
                context.ExceptionHandled = true;
            }
        }

        public void OnResultExecuting(ResultExecutingContext context)
        {
            if (context.Result is ObjectResult { Value: IRemoteStreamContent content })
            {
                context.Result = new FileStreamResult(content.GetStream(), content.ContentType) { FileDownloadName = content.FileName };
            }
        }

        public void OnResultExecuted(ResultExecutedContext context)
        {
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpMvcBuilderExtensions
    {
        public static void AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (!mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().Any(p => p.Assembly == assembly))
            {
                mvcBuilder.PartManager.ApplicationParts.Add(new AssemblyPart(assembly));
            }
        }
    }
}
