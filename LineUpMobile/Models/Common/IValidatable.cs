/*
 * Validation contract: a pass or fail check plus a readable error text.
 */
namespace LineUpMobile.Models.Common
{
    interface IValidatable
    {

        bool IsValid();

        string GetValidationErrors();
    }
}
