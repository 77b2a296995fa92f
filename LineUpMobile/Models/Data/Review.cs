/*
 * Review record exchanged with the reviews endpoint, plus read-only display properties that format
 * the stars and date and shorten long text. Validation requires a title of at least 3 characters
 * and a rating of 1 or more stars; the content is not checked. PostReview sends only the content,
 * title and stars, so ReviewerName and DateCreated come from server responses.
 */
using LineUpMobile.Models.Common;
using Newtonsoft.Json;
using System;
using System.Text;

namespace LineUpMobile.Models.Data
{
    public class Review : IValidatable
    {



        [JsonProperty("reviewerName")]
        public string ReviewerName { get; set; }
        [JsonProperty("content")]
        public string Content { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("dateCreated")]
        public DateTime DateCreated { get; set; }
        [JsonProperty("stars")]
        public int Stars { get; set; }

        public string StarCount
        {
            get { return $"{this.Stars} stars"; }
        }
        public string Posted
        {
            get { return $"Posted: {this.DateCreated.ToLongDateString()}"; }
        }
        // truncate the title if its longer than 30 chars
        public string TitleTruncated
        {
            get
            {
                // This keeps the first 30 characters and appends "...", so a 40-character title
                // becomes 33 characters. Title must be non-null when this property is read.
                if (Title.Length > 30)
                {
                    return $"{Title.Substring(0, 30)}...";
                }
                return Title;
            }
        }
        // truncate the name if its longer than 30
        public string ReviewerNameTruncated
        {
            get
            {
                if (ReviewerName.Length > 30)
                {
                    return $"{ReviewerName.Substring(0, 30)}...";
                }
                return ReviewerName;
            }
        }

        // truncate the content if its longer than 75 chars
        public string ContentTruncated
        {
            get
            {
                // The cutoff is 75 and the suffix has a leading space, so 100 characters display
                // as 79.
                if (Content.Length > 75)
                {
                    return $"{Content.Substring(0, 75)} ...";
                }
                return Content;
            }

        }


        public string GetValidationErrors()
        {
            var sb = new StringBuilder();
            sb.AppendLine("A validation error occured");
            if (Title == null)
            {
                sb.AppendLine("Please fill out the page completetly");
                return sb.ToString();
            }

            if (Title.Length < 3)
            {
                sb.AppendLine("A title of at least 3 characters is required");
            }
            // Stars defaults to 0, so an unset rating fails here.
            if (Stars < 1)
            {
                sb.AppendLine("A star rating is required");
            }

            return sb.ToString();
        }

        public bool IsValid()
        {
             // Length > 2 is the same bound as the at-least-3 message in GetValidationErrors.
             return (Title != null && Title.Length > 2 && Stars > 0);
        }
    }
}
