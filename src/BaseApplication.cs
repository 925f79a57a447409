/*
 * Static startup module list; GetModule gives the first module of type T, or false and null.
 */
using System.Collections.Generic;
using System.Linq;

public static class BaseApplication
{
    public static List<object> Modules = new List<object>(); //Modules chargés au démarrage

    public static bool GetModule<T>(out T pModule) where T : class
    {
        pModule = Modules.OfType<T>().FirstOrDefault();
        return pModule != null;
    }
}
