// Starts the game at "Mainmenu", as Unity would, then plays the actions of the command line in
// turn: dotnet run --project example -- ACTION...
public static class Program
{
    public static int Main(string[] args)
    {
        return new Player().play(args);
    }
}
