using Xunit;

// The tests set the process-wide application language and message queue root, so they run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
