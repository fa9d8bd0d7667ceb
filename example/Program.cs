using System;
using System.Threading;
using DisplayDiagEvents;

// Runs the display test as a caller would: the screens stay up until a key or click, the timeout or a cancel.
// Arguments: [timeout in milliseconds, default 5000] [cancel after this many milliseconds]
uint timeout = args.Length > 0 ? uint.Parse(args[0]) : 5000u;
using var wrapper = new DisplayDiagWrapper();
wrapper.TimeoutValue(timeout);
wrapper.SetActiveDisplayIndex(0);
if (args.Length > 1)
{
	int cancelAfter = int.Parse(args[1]);
	new Thread(() => { Thread.Sleep(cancelAfter); wrapper.SetCancel(true); }) { IsBackground = true }.Start();
}
bool passed = wrapper.RunDisplayTest();
wrapper.SetTestResult(passed);
Console.WriteLine($"TestResults:          {wrapper.TestResults}");
Console.WriteLine($"Active display index: {wrapper.GetActiveDisplayIndex()}");
Console.WriteLine($"Display count:        {wrapper.GetDisplayCount()}");
Console.WriteLine($"Cancelled:            {wrapper.GetRepairCancel()}");
Console.WriteLine($"Failed:               {wrapper.GetRepairFailed()}");
Console.WriteLine($"Incorrect entry:      {wrapper.GetIncorrectEntry()}");
Console.WriteLine($"Timed out:            {wrapper.GetRepairTimeout()}");
