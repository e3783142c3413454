/*
 * File extensions, leading dot included, for data, template and job-order files.
 */
namespace AnsurESA615Mini
{
    static class ESA615Constants
    {
        public const string FILE_DATA = ".dta";

        public const string FILE_TEMPLATE = ".tem";

        public const string FILE_JOBORDER = ".jbo";
    }
}
