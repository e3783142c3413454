/*
 * Registry subkey plus the two value names, for the GUI language and file path.
 */
namespace AnsurESA615Mini
{
    public struct RegistryConstants
    {
        public const string RegistryParentKey = "Software\\Selmetra\\Ansur\\Executive\\Language";

        public const string SelectedLanguageKey = "GUI";

        public const string LanguageFileDirectoryPath = "Path";
    }
}
