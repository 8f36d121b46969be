// The tests share process-wide state (trace listeners, settings, the current activity), so the
// tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
