using Xunit;

// The tests share process-wide state (DataDirectory, the file store, the WinForms main form): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
