using Xunit;

// The parts keep static state (the socket client list, the command facade, the default
// database), so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
