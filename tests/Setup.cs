using Xunit;

// The engine stand-in is one scene per process, as Unity is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
