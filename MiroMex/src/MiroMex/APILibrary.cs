/*
 * Declares an empty public class whose parameterless constructor does nothing.
 */
namespace MiroMex
{
    public class APILibrary
    {
        public APILibrary ()
        {
           
        }

    }
}
