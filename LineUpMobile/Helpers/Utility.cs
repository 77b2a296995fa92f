/*
 * Turns a failed HTTP response into an exception whose Data holds the server's error messages,
 * read from the JSON body.
 */
using LineUpMobile.Models.Exceptions;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;

namespace LineUpMobile.Helpers
{
    public static class Utility
    {
        public static Exception CreateApiException(HttpResponseMessage response)
        {
            try
            {
                // This blocks while the body is read. Any failure here or while parsing is caught
                // below and returned instead of thrown.
                var content = response.Content.ReadAsStringAsync().Result;


                // for some reason server doesn't return a ModelState close
                // to Task.GetErrors()
                var anonymousObject = new { Message = "", ModelState = new System.Collections.Generic.Dictionary<string, string[]>() };
                var result = JsonConvert.DeserializeAnonymousType(content, anonymousObject);

                ApiException exception = new ApiException(response);

                if (result.ModelState != null)
                {

                    // Each ModelState entry becomes one string with its messages joined by ". ",
                    // so ["Too short","Required"] gives "Too short. Required". The Data keys are
                    // the indexes 0, 1 and so on.
                    var errors = result.ModelState.Select(kvp => string.Join(". ", kvp.Value));

                    for (int i = 0; i < errors.Count(); i++)
                    {
                        exception.Data.Add(i, errors.ElementAt(i));
                    }
                }
                else
                {
                    // Without ModelState, the body is read as a flat string-to-string object and
                    // copied into Data key by key.
                    var message = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(content);
                    foreach (var err in message)
                    {
                        exception.Data.Add(err.Key, err.Value);
                    }
                }

                return exception;

            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
