// The tests run one at a time: mono here has been seen to fail methods of this assembly ("Method has zero rva")
// while test classes that start programs ran in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
