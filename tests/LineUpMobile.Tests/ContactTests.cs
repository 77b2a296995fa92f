/*
 * Covers the Contact Us tab: the address text, the map region and pins built from the server's
 * location data, and links that leave the app only after an Ok confirmation. It also covers an
 * unreachable server, an empty location list and a phone that starts offline. Most tests use the
 * shared server; one starts its own server from a copy with altered data.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("server")]
public class ContactTests
{
    readonly ApiServer server;

    public ContactTests(ApiServer server) => this.server = server;

    [Fact]
    public void ContactShowsTheLocationsOnce()
    {
        // Contact Us is opened twice, and After reads the second visit. Exactly two pins there
        // shows that revisiting does not add the pins again.
        string output = Phone.Run(server.Url, Phone.NewHome(), "tap Contact Us", "tap Appointments", "tap Contact Us");
        string contact = output.After("tap Contact Us");
        // The 3219 m radius matches Distance.FromMiles(2): 2 × 1609.344 = 3218.688, printed
        // rounded.
        Assert.Contains("title: Contact Us\n  12 Harbour Street, Portsmouth PO1 2AB\n  map: centre 50.7989, -1.0912, radius 3219 m", contact);
        Assert.Equal(2, Regex.Matches(contact, "pin: ").Count);
        Assert.Contains("pin: 48 Elm Grove, Southsea PO5 1JG (50.7893, -1.0812)", contact);
        Assert.Contains("[Get Directions]", contact);
    }

    [Fact]
    public void DirectionsAndLinksLeaveOnlyOnOk()
    {
        string[] links = { "facebook.png", "twitter.png", "instagram.png", "email.png", "phone.png", "internet.png" };
        // Directions are cancelled once and then confirmed. Each link is tapped and confirmed with
        // Ok. The phone link is tapped once more and cancelled, so that last Cancel is the one
        // After reads.
        string output = Phone.Run(server.Url, Phone.NewHome(), new[] { "tap Contact Us", "tap Get Directions", "tap Cancel", "tap Get Directions", "tap Ok" }
            .Concat(links.SelectMany(link => new[] { "tap " + link, "tap Ok" })).Append("tap phone.png").Append("tap Cancel").ToArray());
        Assert.Contains("ALERT Leaving Application: This action will leave the application.", output.After("tap Get Directions"));
        Assert.DoesNotContain("opens", output.After("tap Cancel"));
        // Every "opens" line, in order. Exact equality with seven entries (directions plus six
        // links) shows that each Ok opened one target and neither Cancel opened any.
        string[] opened = Regex.Matches(output, "opens (.*)").Select(match => match.Groups[1].Value).ToArray();
        Assert.Equal(new[]
        {
            "https://www.google.com/maps/search/?api=1&query=50.7989,-1.0912", "https://www.facebook.com/", "https://twitter.com/",
            "https://www.instagram.com/", "mailto:info@example.com", "tel:+15550100", "https://www.example.com/",
        }, opened);
    }

    [Fact]
    public void ServerNotAnsweringShowsTheErrorAndStaysUsable()
    {
        // FreePort hands back a port that was just released, so nothing answers there. The app
        // starts with an error alert, which the first "tap Ok" dismisses.
        string output = Phone.Run($"http://localhost:{ApiServer.FreePort()}/", Phone.NewHome(), "tap Ok", "tap Contact Us", "tap Profile");
        Assert.Contains("ALERT An error occurred: ", output.Until("tap Ok"));
        // Without location data the Get Directions button is not shown.
        Assert.DoesNotContain("[Get Directions]", output.After("tap Contact Us"));
        Assert.Contains("tabs: Appointments | Contact Us | [Profile]", output.After("tap Profile"));
    }

    [Fact]
    public void NoLocationDataAlertsOnDirections()
    {
        // The API build output is copied to a temporary folder, and locations.json is replaced
        // with an empty array. A second server runs from the copy, and the using declaration kills
        // it when the test ends.
        string folder = Directory.CreateTempSubdirectory("api").FullName;
        foreach (string file in Directory.GetFiles(ApiServer.Output("stubs/LineUpApi")))
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        File.WriteAllText(Path.Combine(folder, "locations.json"), "[]");
        using var empty = new ApiServer(folder);
        string output = Phone.Run(empty.Url, Phone.NewHome(), "tap Contact Us", "tap Get Directions");
        Assert.Contains("ALERT An error occurred: The location data was not received.", output.After("tap Get Directions"));
    }

    [Fact]
    public void OfflineStartShowsTheErrorPageUntilRetried()
    {
        // "offline" as the first input makes Run start the process with PHONE_OFFLINE set, so the
        // error page is printed before the first prompt. The first Retry comes while still offline
        // and leaves the page up. The Retry after "online" reaches the tabs.
        string output = Phone.Run(server.Url, Phone.NewHome(), "offline", "tap Retry", "online", "tap Retry");
        Assert.Contains("Unable to connect. Please check your internet connection and try again.\n  [Retry]", output.Until("offline"));
        Assert.Contains("[Retry]", output.After("online"));
        Assert.Contains("tabs: [Appointments] | Contact Us | Profile", output.After("tap Retry"));
    }
}
