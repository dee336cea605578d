using System;

/// <summary>
/// Starts the game: the options set the platform and the first level, each line of standard input
/// is a command, and one more second is played at the end.
/// </summary>
public static class Program
{
	public static int Main(string[] _args)
	{
		string error = Host.Start(_args);
		if (error != null)
		{
			Console.Error.WriteLine(error);
			return 2;
		}
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			error = Host.Play(line);
			if (error != null)
				Console.Error.WriteLine(error);
		}
		Host.Frames(30);
		return 0;
	}
}
