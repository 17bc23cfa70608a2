/*
 * Sets up the ABP host module with the builder's configuration and initializes it (database,
 * seeding, user sync). It then serves controllers behind authentication and authorization.
 */
using Melteria.Masterdata;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
var application = await builder.Services.AddApplicationAsync<MasterdataHttpApiHostModule>(options =>
    options.Services.ReplaceConfiguration(builder.Configuration));
var app = builder.Build();
await application.InitializeAsync(app.Services);
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
await app.RunAsync();
