namespace AnsurESA615Mini.Framework.CustomException
{
    /// <summary>
    /// Messages of the framework's own exceptions.
    /// </summary>
    public static class ExceptionStatus
    {
        public const string XMLParserError = "XML parser error";
    }
}
