/*
 * Drives the app's account screens through scripted phone runs against the shared API server, and
 * checks registration, sign-in, their refusals and how sign-in survives a restart. Each test makes
 * a fresh address so tests that share the server never trip over an earlier account. Output is cut
 * into per-screen slices with After (last use of an input) and Until (text before its first use).
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// Classes in the "server" collection share one ApiServer, and xUnit runs them one after another
/// rather than in parallel.
/// </summary>
[Collection("server")]
public class AccountTests
{
    readonly ApiServer server;

    public AccountTests(ApiServer server) => this.server = server;

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so each call yields an address no other
    /// run has registered.
    /// </summary>
    static string NewEmail() => Guid.NewGuid().ToString("N") + "@example.com";

    /// <summary>
    /// The confirm value defaults to the password, so registration passes; any other value makes
    /// the mismatch case. The form and the submit button are both labelled Register, so After("tap
    /// Register") finds the screen after submitting.
    /// </summary>
    static string[] RegisterInputs(string email, string confirm = "secret1") => new[]
    {
        "tap Profile", "tap Register", "type Full name: Ann Smith", "type Email: " + email, "type Phone number: 0123",
        "type Password: secret1", "type Confirm password: " + confirm, "tap Register",
    };

    [Fact]
    public void RegisterSignsInAndShowsTheProfile()
    {
        string email = NewEmail();
        string output = Phone.Run(server.Url, Phone.NewHome(), RegisterInputs(email).Append("tap Profile").ToArray());
        // After submitting, the app is already on the Appointments page, which shows that
        // registering also signed the user in.
        Assert.Contains("title: Appointments", output.After("tap Register"));
        string profile = output.After("tap Profile");
        Assert.Contains("Ann Smith\n  " + email + "\n  Phone Number: 0123\n  Member Since: ", profile);
        // A Login button on the profile would mean no user is signed in.
        Assert.DoesNotContain("[Login]", profile);
    }

    [Fact]
    public void RegisterRefusals()
    {
        string email = NewEmail();
        // The account is created through the API first, so the phone's registration with the same
        // address is refused by the server.
        server.Register(email);
        string taken = Phone.Run(server.Url, Phone.NewHome(), RegisterInputs(email)).After("tap Register");
        Assert.Contains($"ALERT An error occurred: Email '{email}' is already taken", taken);
        string mismatch = Phone.Run(server.Url, Phone.NewHome(), RegisterInputs(NewEmail(), "secret2")).After("tap Register");
        Assert.Contains("ALERT Please complete the form: A validation error occured\nPassword and confirmation do not match", mismatch);
    }

    [Fact]
    public void SignInShowsTheUser()
    {
        string email = NewEmail();
        server.Register(email, "Bob Jones");
        // Signing in with the upper-cased address still works, and the profile shows the address
        // as it was registered.
        string output = Phone.Run(server.Url, Phone.NewHome(), Phone.SignIn(email.ToUpper()).Append("tap Profile").ToArray());
        Assert.Contains("Bob Jones\n  " + email, output.After("tap Profile"));
    }

    [Fact]
    public void SignInRefusals()
    {
        string email = NewEmail();
        server.Register(email);
        // A wrong password is sent first and its alert dismissed with Ok. Then the email is
        // changed to "nobody" and Login is tapped again, so Until and After pick out the two
        // attempts.
        string output = Phone.Run(server.Url, Phone.NewHome(), "tap Profile", "tap Login", "type Email: " + email, "type Password: wrong12", "tap Login",
            "tap Ok", "type Email: nobody", "tap Login");
        Assert.Contains("ALERT An error occurred: The email or password is incorrect.", output.Until("tap Ok"));
        Assert.Contains("ALERT Please complete the form: A validation error occured\nEmail provided is not valid", output.After("tap Login"));
    }

    [Fact]
    public void StaysSignedInUntilSignOut()
    {
        // All three runs share this home folder, so the sign-in from one run is still in place
        // when the next process starts.
        string email = NewEmail(), home = Phone.NewHome();
        server.Register(email, "Cy Long");
        Phone.Run(server.Url, home, Phone.SignIn(email));
        // The first Logout is cancelled and the user stays signed in. The second is confirmed.
        // After("tap Logout") reads the last one, which shows the confirmation alert.
        string output = Phone.Run(server.Url, home, "tap Profile", "tap Logout", "tap Cancel", "tap Logout", "tap Ok", "tap Profile");
        Assert.Contains("Cy Long", output.Until("tap Logout"));
        Assert.Contains("ALERT Logout: Are you sure you want to log out?", output.After("tap Logout"));
        Assert.Contains("Cy Long", output.After("tap Cancel"));
        Assert.Contains("[Login]\n  [Register]\n  [Logout]", output.After("tap Profile"));
        // A third process with the same home starts signed out. The name is gone and tapping
        // Logout leads to an empty Email field.
        string restarted = Phone.Run(server.Url, home, "tap Profile", "tap Logout");
        Assert.DoesNotContain("Cy Long", restarted);
        Assert.Contains("<Email: >", restarted.After("tap Logout"));
    }
}
