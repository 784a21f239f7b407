// Stands in for the C runtime's rand() that GenGamma and SamplePoisson call: a pseudo-random integer
// from 0 to RAND_MAX (32767), here drawn from System.Random.
using System;

internal partial class Module1
{
    static readonly Random randGenerator = new Random();

    internal static int rand()
    {
        return randGenerator.Next(32768);
    }
}
