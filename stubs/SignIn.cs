// Stand-in for the sign-in services of Exchange, SharePoint, OneDrive and Dropbox, which cannot be
// reached here: it checks what it is given against accounts.txt beside the program, a line each of
// service, account and secret ("-" when the service takes none).
using System;
using System.IO;
using System.Linq;

internal unsafe partial class Module1
{
    internal static string AccountsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");

    internal static bool SignInServiceAsk(string service, string account, string secret, out string answer)
    {
        string[][] known = File.ReadAllLines(AccountsFile).Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split(new[] { ' ' }, 3))
            .Where(f => f.Length == 3 && f[0] == service && f[1] == account).ToArray();
        bool passed = known.Any(f => f[2] == (secret.Length > 0 ? secret : "-"));
        answer = $"{service}: {account}: " + (passed ? "signed in" : known.Length > 0 ? "wrong secret" : "unknown account");
        return passed;
    }
}
