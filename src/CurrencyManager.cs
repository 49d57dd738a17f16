/*
 * Holds the shared StarCurrency; the first instance to wake becomes Instance, and later instances
 * are not used by it.
 */
using UnityEngine;

namespace DalraVo.Currency
{
    public class CurrencyManager : MonoBehaviour
    {
        private static CurrencyManager instance;
        public static CurrencyManager Instance => instance;

        public StarCurrency StarCurrency = new StarCurrency();

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }
    }
}
