using Xunit;

// The tests share one database, the stand-ins' ports and the WinForms message loop: they run one
// class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
