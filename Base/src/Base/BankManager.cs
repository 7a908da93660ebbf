/*
 * Keeps a list of loaded banks and, on every Update, unloads those reporting ToUnload, asks the
 * overridable HandleBankCreation for new banks, and then loads them. Unloading always runs before
 * creation and loading, so a bank added in one call is first checked for unloading on the next
 * Update. The base HandleBankCreation creates nothing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Base
{
    public class BankManager : IUpdatable
    {
        // bank container
        protected List<Bank> m_bankList;
        // banks to load (container filled by creator)
        private List<Bank> m_banksToLoad;

        #region CONSTRUCTORS
        public BankManager()
        {
            m_bankList = new List<Bank>();
            m_banksToLoad = new List<Bank>();
        }
        #endregion

        public virtual bool Update(GameTime gameTime)
        {
            HandleBankUnloading();
            List<Bank> banksToLoad;
            // An override that returns true must also supply a non-null list, because the loop
            // below enumerates it; the banks are only queued here and are loaded by
            // HandleBankLoading.
            bool hasBankToCreate = HandleBankCreation(out banksToLoad);
            if (hasBankToCreate)
            {
                foreach (Bank bank in banksToLoad)
                {
                    m_banksToLoad.Add(bank);
                }
            }
            HandleBankLoading();
            return true;
        }

        // override this method to put properties in the different banks
        public virtual bool HandleBankCreation(out List<Bank> a_banksToLoad)
        {
            a_banksToLoad = null;
            return false;
        }

        protected void HandleBankUnloading()
        {
            // Removal happens in a second loop because removing from m_bankList while enumerating
            // it would throw.
            List<Bank> toBeRemoved = new List<Bank>();
            foreach (Bank currentBank in m_bankList)
            {
                if (currentBank.ToUnload())
                {
                    currentBank.Unload();
                    toBeRemoved.Add(currentBank);
                }
            }
            foreach (Bank banktoRemove in toBeRemoved)
            {
                m_bankList.Remove(banktoRemove);
            }
        }

        protected void HandleBankLoading()
        {
            foreach (Bank bankToLoad in m_banksToLoad)
            {
                bankToLoad.Load();
                m_bankList.Add(bankToLoad);
            }
            // Clearing the queue ensures each queued bank is loaded once and moved into
            // m_bankList.
            m_banksToLoad.Clear();
        }
    }
}
