// Starts an MVC site whose root path maps to NameParser's Index action.
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();

var app = builder.Build();
app.MapControllerRoute("default", "{controller=NameParser}/{action=Index}");
app.Run();
