/*
 * Lists four states, Ready, Running, Succeeded and Failed; the default value is Ready.
 */
namespace Renlavex.Actions
{
    public enum Status
    {
        Ready,
        Running,
        Succeeded,
        Failed
    }
}
