using Xunit;

// Mono 6.8 can crash the test host when several test classes load types at once: run them one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
