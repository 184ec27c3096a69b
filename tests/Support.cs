using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static unsafe class Support
{
    /// <summary>Runs the program's start with a dialog name (null: the wizard) and the user's actions; returns what it printed.</summary>
    public static string Start(string dialog, string actions) => Capture(actions, () => Module1.PAWizAppInitInstance(null, dialog));

    /// <summary>Shows an object the test made, as its opener would, with the user's actions.</summary>
    public static string Show(void* dialog, string actions) => Capture(actions, () => Module1.DialogDoModal((CWnd*)dialog));

    static string Capture(string actions, Action run)
    {
        TextWriter output = Console.Out;
        TextReader input = Console.In;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Console.SetIn(new StringReader(actions));
        try { Module1.focus = 0; run(); }
        finally { Console.SetOut(output); Console.SetIn(input); }
        return printed.ToString().Replace("\r", "");
    }

    /// <summary>More actions on a dialog that is still there after its input ended.</summary>
    public static void Act(void* dialog, string actions)
    {
        foreach (string line in actions.Split('\n')) Module1.Act((int)((CWnd*)dialog)->m_hWnd, line);
    }

    /// <summary>The newest window with this control id.</summary>
    public static Wnd Control(int id) => Module1.Windows.Last(w => w != null && w.Id == id);

    public static string Text(ATL.CStringW* s) => Module1.Str(s);
}
