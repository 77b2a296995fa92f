/*
 * Unit-tests the app's models in process, with no server: login, register and review validation,
 * and review truncation. It also checks how an API error response becomes an exception, and the
 * text shown for it.
 */
using System;
using System.Net;
using System.Net.Http;
using LineUpMobile.Helpers;
using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.Data;
using LineUpMobile.Models.Exceptions;
using LineUpMobile.Models.Static;
using LineUpMobile.Services;
using Xunit;

public class ModelTests
{
    [Fact]
    public void LoginValidation()
    {
        Assert.True(new LoginBindingModel("a@b.c", "secret").IsValid());
        var invalid = new LoginBindingModel("ab", "12345");
        Assert.False(invalid.IsValid());
        Assert.Contains("Password must be at least 6 characters long", invalid.GetValidationErrors());
        Assert.Contains("Email provided is not valid", invalid.GetValidationErrors());
        // A null email gives the fill-out message rather than the format error.
        Assert.Contains("Please fill out the page completetly", new LoginBindingModel(null, "secret").GetValidationErrors());
    }

    [Fact]
    public void RegisterValidation()
    {
        Assert.True(new RegisterBindingModel("a@b.c", "secret", "secret", "1", "A").IsValid());
        // The passwords differ only in case, so the confirmation check is case-sensitive.
        var mismatch = new RegisterBindingModel("a@b.c", "secret", "Secret", "1", "A");
        Assert.False(mismatch.IsValid());
        Assert.Contains("Password and confirmation do not match", mismatch.GetValidationErrors());
    }

    [Fact]
    public void ReviewRulesAndTruncation()
    {
        // These cases show a title needs at least three characters and a rating of zero is
        // refused.
        Assert.True(new Review { Title = "abc", Stars = 1 }.IsValid());
        Assert.False(new Review { Title = "ab", Stars = 5 }.IsValid());
        Assert.False(new Review { Title = "abc", Stars = 0 }.IsValid());
        // 40 title characters become 30 plus "...", and 100 content characters become 75 plus "
        // ...". A 30-character name is left whole.
        var review = new Review { Title = new string('t', 40), Content = new string('c', 100), ReviewerName = new string('n', 30) };
        Assert.Equal(new string('t', 30) + "...", review.TitleTruncated);
        Assert.Equal(new string('c', 75) + " ...", review.ContentTruncated);
        Assert.Equal(review.ReviewerName, review.ReviewerNameTruncated);
    }

    static Exception ApiError(string body)
    {
        // Wraps the body in a 400 Bad Request response, as the API would send.
        return Utility.CreateApiException(new HttpResponseMessage(HttpStatusCode.BadRequest) { Content = new StringContent(body) });
    }

    [Fact]
    public void CreateApiExceptionReadsModelStateThenFlatObject()
    {
        // With ModelState, each field's messages are joined with ". " and stored in Data under 0,
        // 1, … in field order. A flat object keeps its own keys, and a body that is not JSON gives
        // some other exception type.
        var modelState = Assert.IsType<ApiException>(ApiError("{\"Message\":\"m\",\"ModelState\":{\"a\":[\"x\",\"y\"],\"b\":[\"z\"]}}"));
        Assert.Equal("x. y", modelState.Data[0]);
        Assert.Equal("z", modelState.Data[1]);
        var flat = Assert.IsType<ApiException>(ApiError("{\"error\":\"wrong\"}"));
        Assert.Equal("wrong", flat.Data["error"]);
        Assert.IsNotType<ApiException>(ApiError("<html>"));
    }

    [Fact]
    public void ExceptionHandlerText()
    {
        // Handle joins the Data entries with the platform newline. UnAuthorizedException maps to
        // the log-in text, and any other exception shows its Message.
        Assert.Equal("x. y" + Environment.NewLine + "z", ExceptionHandler.Handle(ApiError("{\"ModelState\":{\"a\":[\"x\",\"y\"],\"b\":[\"z\"]}}")));
        Assert.Equal(StringResource.PleaseLogIn, ExceptionHandler.Handle(new UnAuthorizedException()));
        Assert.Equal("boom", ExceptionHandler.Handle(new InvalidOperationException("boom")));
    }
}
