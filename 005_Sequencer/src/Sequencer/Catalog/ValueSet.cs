namespace Medium
{
    /// <summary>
    /// A marker with no members; Lists, Icons and Fluents implement it.
    /// </summary>
    public interface ValueSet
    {
        // Interface to work with catalog data structures
    }
}
