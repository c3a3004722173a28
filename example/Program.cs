using System;
using System.Text;

// Starts a scene (default Loading) and reads commands from standard input, one a line.
public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Host.Start(args.Length > 0 ? args[0] : "Loading");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Host.Execute(line);
			if (output == null) break;
			Console.Write(output);
		}
	}
}
