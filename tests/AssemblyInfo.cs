using Xunit;

// The code under test keeps its state in statics, config.ini and one log file: run tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
