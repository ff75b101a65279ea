// The engine stand-in is global to the process, so tests that run the game must not overlap.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
