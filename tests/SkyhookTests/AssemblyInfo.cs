using Xunit;

// The Profiler is static, DataConfiguration is a singleton and WinForms wants one caller at a
// time, so tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
