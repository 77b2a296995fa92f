// Stand-in for the app's own API server, which cannot be had: it answers exactly the calls that
// the app makes (ApiUrlEndpoint). Users, tokens and reviews live in memory; the locations come
// from locations.json beside the program. It listens on loopback, by default where
// ApiUrlEndpoint.ServerURI points; --urls moves it.
using System.Collections.Concurrent;
using System.Net;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://localhost:5080");
var app = builder.Build();

var users = new ConcurrentDictionary<string, User>(StringComparer.OrdinalIgnoreCase);
var tokens = new ConcurrentDictionary<string, User>();
var reviews = new List<Review>();

IResult Invalid(Dictionary<string, string[]> modelState) =>
    Results.Json(new Dictionary<string, object> { ["Message"] = "The request is invalid.", ["ModelState"] = modelState }, statusCode: 400);

IResult SignIn(User user)
{
    string accessToken = Convert.ToHexString(Guid.NewGuid().ToByteArray());
    tokens[accessToken] = user;
    return Results.Json(new
    {
        accessToken, user.FullName, user.Email, userId = user.Id, dateUserCreated = user.Created,
        user.PhoneNumber, expiryDate = DateTime.UtcNow.AddDays(14)
    });
}

User Bearer(HttpRequest request)
{
    string header = request.Headers.Authorization.ToString();
    return header.StartsWith("Bearer ") && tokens.TryGetValue(header.Substring(7), out User user) ? user : null;
}

app.MapPost("/api/account/register", (HttpRequest request) =>
{
    IFormCollection form = request.Form;
    string email = form["email"], password = form["password"];
    var modelState = new Dictionary<string, string[]>();
    if (string.IsNullOrEmpty(email))
        modelState["model.Email"] = new[] { "The Email field is required." };
    else if (users.ContainsKey(email))
        modelState[""] = new[] { $"Email '{email}' is already taken." };
    if (password.Length < 6)
        modelState["model.Password"] = new[] { "The Password must be at least 6 characters long." };
    if (password != form["confirmPassword"])
        modelState["model.ConfirmPassword"] = new[] { "The password and confirmation password do not match." };
    if (modelState.Count > 0)
        return Invalid(modelState);
    var user = new User(Guid.NewGuid().ToString(), email, password, form["fullName"], form["phoneNumber"], DateTime.UtcNow);
    users[email] = user;
    return SignIn(user);
});

app.MapPost("/api/account/login", (HttpRequest request) =>
    users.TryGetValue(request.Form["email"].ToString(), out User user) && user.Password == request.Form["password"]
        ? SignIn(user)
        : Results.Json(new Dictionary<string, string> { ["error"] = "The email or password is incorrect." }, statusCode: 400));

app.MapGet("/api/reviews", () =>
{
    lock (reviews)
        return Results.Json(reviews.OrderByDescending(review => review.DateCreated).ToList());
});

app.MapPost("/api/reviews", (HttpRequest request) =>
{
    User user = Bearer(request);
    if (user == null)
        return Results.Json(new { Message = "Authorization has been denied for this request." }, statusCode: 401);
    IFormCollection form = request.Form;
    var modelState = new Dictionary<string, string[]>();
    if (string.IsNullOrWhiteSpace(form["title"]))
        modelState["review.Title"] = new[] { "The Title field is required." };
    if (!int.TryParse(form["stars"], out int stars) || stars < 1 || stars > 5)
        modelState["review.Stars"] = new[] { "Stars must be between 1 and 5." };
    if (modelState.Count > 0)
        return Invalid(modelState);
    lock (reviews)
        reviews.Add(new Review(user.FullName, form["content"], form["title"], DateTime.UtcNow, stars));
    return Results.Ok();
});

app.MapGet("/api/locations", () => Results.File(Path.Combine(AppContext.BaseDirectory, "locations.json"), "application/json"));

// The appointment pages of the server's own web app, which is not rebuilt: a page naming the user.
foreach ((string path, string heading) in new[] { ("book", "Book an appointment"), ("manage", "My appointments") })
{
    app.MapGet($"/appointments/{path}/{{userId}}", (string userId, string token) =>
        token != null && tokens.TryGetValue(token, out User user) && user.Id == userId
            ? Results.Content($"<html><body><h1>{heading}</h1><p>{WebUtility.HtmlEncode(user.FullName)}</p></body></html>", "text/html")
            : Results.StatusCode(401));
}

app.Run();

record User(string Id, string Email, string Password, string FullName, string PhoneNumber, DateTime Created);

record Review(string ReviewerName, string Content, string Title, DateTime DateCreated, int Stars);
