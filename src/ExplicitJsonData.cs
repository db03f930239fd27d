/*
 * Declares an empty class that holds no data and defines no behaviour.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;

public class ExplicitJsonData
{

}
