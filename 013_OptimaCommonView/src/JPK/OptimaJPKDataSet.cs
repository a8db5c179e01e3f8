/*
 * Three enums for create mode, submission mode and submission purpose, each with Undefined = 0, so
 * an unset field defaults to Undefined.
 */
namespace JPK
{
    public enum CreateModeEnum
    {
        Undefined = 0,
        Add = 1,
        Edit = 2
    }

    public enum SubmissionModeEnum
    {
        Undefined = 0,
        Mandatory = 1,
        OnRequest = 2
    }

    public enum SubmissionPurposeEnum
    {
        Undefined = 0,
        Submitting = 1,
        Correction = 2,
        DocumentsCorrection = 3,
        DeclarationCorrection = 4
    }
}
