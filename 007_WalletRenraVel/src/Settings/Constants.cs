/*
 * Holds the resolved loyalty settings in one lazily created instance. The first read of Instance
 * calls PathService.GetPath, which makes a network request, and AppKey and LoyaltyServiceUrl then
 * return those cached values for the life of the process.
 */
using System;
using System.Collections.Generic;
using WalletRenraVel.Models;

namespace WalletRenraVel.Settings
{
    class Constants
    {
        private readonly PathModel _pathModel;
        private static Constants instance;
        public List<Guid> AppKey { get => _pathModel.Key; }
        public string LoyaltyServiceUrl { get => _pathModel.MainPath; }

        private Constants()
        {
            _pathModel = WalletRenraVel.Helper.PathService.GetPath();
        }

        /// <summary>
        /// Instancea de clase Constantes
        /// </summary>
        public static Constants Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Constants();
                }
                return instance;
            }
        }
    }
}
