/*
 * Checks that the booking and managing pages open as web views on server addresses that carry the
 * user's id and a token. It also checks that signed-out users are asked to authenticate, and how
 * reviews are listed, checked, added and truncated. Users are made through the API and signed in
 * through the phone script.
 */
using System.Linq;
using System.Net.Http;
using Xunit;

[Collection("server")]
public class AppointmentTests
{
    readonly ApiServer server;

    public AppointmentTests(ApiServer server) => this.server = server;

    [Fact]
    public void BookAndManageAppointmentsOpenTheUsersPages()
    {
        string email = System.Guid.NewGuid() + "@example.com";
        // The returned token JSON supplies the "userId" that the expected page addresses are built
        // from.
        var token = server.Register(email, "Dee Park");
        // "back" leaves the booking page, so My Appointments is opened from the Appointments tab
        // again.
        string output = Phone.Run(server.Url, Phone.NewHome(), Phone.SignIn(email).Concat(new[] { "tap Book Appointment", "back", "tap My Appointments" }).ToArray());
        string book = output.After("tap Book Appointment"), manage = output.After("tap My Appointments");
        Assert.Contains("title: Book Appointment", book);
        Assert.Contains($"web: {server.Url}appointments/book/{token["userId"]}?token=", book);
        Assert.Contains("tabs: [Appointments]", output.After("back"));
        Assert.Contains("title: My Appointments", manage);
        // Everything after the first "web: " (five characters) is the address, and Trim drops the
        // trailing newline.
        string address = manage.Substring(manage.IndexOf("web: ") + 5).Trim();
        Assert.StartsWith($"{server.Url}appointments/manage/{token["userId"]}?token=", address);
        // Fetching the address outside the app still shows the user's name, so the token in the
        // query is enough to identify the user.
        Assert.Contains("Dee Park", new HttpClient().GetStringAsync(address).Result);
    }

    [Fact]
    public void SignedOutAppointmentsAskForAuthentication()
    {
        // A fresh home means no one is signed in.
        string output = Phone.Run(server.Url, Phone.NewHome(), "tap Create Appointment");
        Assert.Contains("title: Appointments", output.After("tap Create Appointment"));
        Assert.Contains("ALERT Authentication needed", output.After("tap Create Appointment"));
    }

    [Fact]
    public void ReviewsListNewestFirstAndAddReview()
    {
        string email = System.Guid.NewGuid() + "@example.com";
        server.Register(email, "Eve Stone");
        // The first submit has no star picked and is refused. Then come a 35-character title and
        // 80-character content with 4 stars, and a second review with 2 stars. A last Add Review
        // form is closed with its close image to get back to the list.
        string output = Phone.Run(server.Url, Phone.NewHome(), Phone.SignIn(email).Concat(new[]
        {
            "tap Appointments", "tap Reviews", "tap Add Review", "type Review title: Fine", "tap Add Review", "tap Ok",
            "pick 4", "type Review title: " + new string('T', 35), "type Review content: " + new string('c', 80), "tap Add Review",
            "tap Add Review", "pick 2", "type Review title: Second", "tap Add Review", "tap Add Review", "tap close_circle_button.png",
        }).ToArray());
        // Until("tap Ok") holds only the first attempt, whose missing star rating fails
        // validation.
        Assert.Contains("ALERT Please complete the form: A validation error occured", output.Until("tap Ok"));
        string list = output.After("tap close_circle_button.png");
        Assert.Contains("title: Reviews", list);
        Assert.Contains("  Second\n  Eve Stone\n  2 stars\n  Posted: ", list);
        // The 35-character title shows as 30 characters plus "...". IndexOf returns -1 if this
        // text is missing, so the check below also fails when the older review is absent.
        // Otherwise it must come after "Second", newest first.
        int first = list.IndexOf("  " + new string('T', 30) + "...\n  Eve Stone\n  4 stars");
        Assert.True(first > list.IndexOf("  Second"), list);
        // 80 characters of content are cut to 75 followed by " ...".
        Assert.Contains("  " + new string('c', 75) + " ...", list);
    }

    [Fact]
    public void SignedOutReviewIsNotPosted()
    {
        // A star and a valid title are given, so the form passes validation and the refusal comes
        // from the missing sign-in.
        string output = Phone.Run(server.Url, Phone.NewHome(), "tap Reviews", "tap Add Review", "pick 5", "type Review title: Nobody's", "tap Add Review");
        Assert.Contains("ALERT An error occurred: Please log in or register to continue.", output.After("tap Add Review"));
        // The review list is read straight from the API to show nothing was stored.
        Assert.DoesNotContain("Nobody's", new HttpClient().GetStringAsync(server.Url + "api/reviews").Result);
    }
}
