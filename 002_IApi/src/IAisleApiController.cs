/*
 * Contract for a controller whose All returns a dictionary of strings keyed by integer.
 */
using IApi.Exceptions;
using System.Collections.Generic;

namespace IApi
{
    public interface IAisleApiController
    {
        Dictionary<int, string> All();
    }
}
