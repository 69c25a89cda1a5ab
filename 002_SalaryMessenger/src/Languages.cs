namespace SalaryMessenger
{
    /// <summary>
    /// The program's languages: English (the neutral resources) and Chinese (zh-CN).
    /// </summary>
    public enum Languages
    {
        English,
        Chinese
    }
}
