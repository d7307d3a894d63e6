using System;
using System.Text;

// Usage: dotnet run --project example -- <server state file>, then one command a line.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <server state file>");
    return 2;
}
Console.OutputEncoding = Encoding.UTF8;
Shell shell = new Shell(args[0]);
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.Write(shell.Execute(line));
}
return 0;
