// Each test starts on an empty scene and reads what the game prints.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected HostTest()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    protected string Printed => output.ToString();

    public void Dispose() => Console.SetOut(console);
}
