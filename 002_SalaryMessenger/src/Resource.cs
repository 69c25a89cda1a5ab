namespace SalaryMessenger
{
    /// <summary>
    /// Names the program's strings (Resource.resx and its cultures) that LanguageUtil reads.
    /// </summary>
    public class Resource
    {
    }
}
