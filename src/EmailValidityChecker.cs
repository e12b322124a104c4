using System.Text.RegularExpressions;

public static class EmailValidityChecker
{
    /// <summary>
    /// local@domain.tld with no spaces, e.g. name@mail.example.
    /// </summary>
    public static bool EmailIsValid(string email)
    {
        return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }
}
