// The start: builds the Main scene, then plays the commands typed on standard input, one a line, until the input ends.
using System;

// ReadLine gives null at the end of input, which ends the loop.
Table table = new Table ();
Console.WriteLine (Table.Commands);
Console.WriteLine (table.State ());
string line;
while ((line = Console.ReadLine ()) != null)
	Console.WriteLine (table.Do (line));
