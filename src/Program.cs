/*
 * Builds the MVC web app and points AppDbContext at the configured "AppOne" database, creating it
 * with its seed rows if it is absent. It then maps controller routes with MaterialInward/Index as
 * the default page.
 */
using AppOne.Data;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();

var app = builder.Build();

AppDbContext.ConnectionString = app.Configuration.GetConnectionString("AppOne");
using (var db = new AppDbContext())
{
    db.Database.EnsureCreated();
}

if (!app.Environment.IsDevelopment())
{
    app.UseExceptionHandler("/Home/Error");
}

app.UseRouting();
app.MapControllerRoute(
    name: "default",
    pattern: "{controller=MaterialInward}/{action=Index}/{id?}");

app.Run();
