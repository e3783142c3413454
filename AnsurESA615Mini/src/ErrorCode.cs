/*
 * Integer error codes: 1 to 5 for file handling, 101 for a missing language file, and 404 for an
 * instrument that does not respond.
 */
namespace AnsurESA615Mini
{
    static class ErrorCode
    {
        public const int InvalidFile = 1;

        public const int FailedToWriteFile = 2;

        public const int ErrorWhileLoadingAfterValidation = 3;

        public const int IgnoreEnglishFileNotFoundException = 4;

        public const int WriteUnsuccessfull = 5;

        public const int SelectedLanguageFileNotFound = 101;

        public const int InstrumentNotResponding = 404;
    }
}
