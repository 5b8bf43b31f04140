using System;

/// <summary>
/// The start: builds the menu and plays it, one typed command a line, printing the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var session = new Session();
        Console.WriteLine(session.Screen());
        string line;
        while (!session.Quit && (line = Console.ReadLine()) != null)
        {
            string said = session.Run(line);
            if (said.Length > 0)
            {
                Console.WriteLine(said);
            }
            if (!session.Quit)
            {
                Console.WriteLine(session.Screen());
            }
        }
        Console.WriteLine("bye");
    }
}
