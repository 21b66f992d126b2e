/*
 * Chooses between overwriting and appending when writing to isolated storage.
 */
namespace MelraRel.WP7.GameFramework
{
    public enum IsolatedStorageWriteMode
    {
        Overwrite = 0,
        Append = 1,
    }
}
