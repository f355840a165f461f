/*
 * Build settings of the SDK layer: scriptDefineSymbol names the pay-config variant
 * "data/payConfig-v{symbol}" of this build. This build has no variant, so the plain data/payConfig
 * is used.
 */

public class GARVEMEXManager
{
    private static GARVEMEXManager _instance;
    public static GARVEMEXManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GARVEMEXManager();
            }
            return _instance;
        }
    }

    public string scriptDefineSymbol = "";
}
