using Xunit;

// The program keeps its settings, language file and device state in static members.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
