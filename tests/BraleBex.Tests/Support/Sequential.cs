// The tests share one database and one site, and a restore rewrites the whole database: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
