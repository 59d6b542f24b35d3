/*
 * Keeps one level per permission in a dictionary. Every change goes through the indexer, which
 * ignores the fixed permissions and any level outside a permission's allowed set. Settings turns
 * the dictionary into a serializable array and back, through that same indexer. The copy
 * constructor starts from the defaults and then takes each of the source's levels that the indexer
 * accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// The permissions a simulator package gives its user. Every permission starts at its widest
    /// level; "…Button", "Show/hide" and report permissions take Show/Hide or Yes/No, "View/edit"
    /// permissions Full, Read-only or Hide. A package never lets its user build further packages
    /// or new projects, so those two are fixed at No.
    /// </summary>
    public class SimulatorPermissionsManager : ISimulatorPermissions
    {
        /// <summary>
        /// Locked at No by the constructor; the indexer refuses changes to them.
        /// </summary>
        private static readonly SimulatorPermission[] Fixed = { SimulatorPermission.NewProject, SimulatorPermission.ClientSimulations };

        private readonly Dictionary<SimulatorPermission, PermissionLevel> levels = new Dictionary<SimulatorPermission, PermissionLevel>();

        public SimulatorPermissionsManager()
        {
            foreach (SimulatorPermission permission in Enum.GetValues(typeof(SimulatorPermission)))
            {
                // The first allowed level is the widest one: Yes, Show or Full, depending on the
                // permission's group.
                levels[permission] = Fixed.Contains(permission) ? PermissionLevel.No : GetAllowedLevels(permission).First();
            }
        }

        public SimulatorPermissionsManager(ISimulatorPermissions source) : this()
        {
            foreach (SimulatorPermission permission in Enum.GetValues(typeof(SimulatorPermission)))
            {
                // A level that the source gives but the indexer rejects leaves this manager's
                // default for that permission.
                this[permission] = source[permission];
            }
        }

        public IEnumerable<SimulatorPermission> FixedPermissions
        {
            get { return Fixed; }
        }

        public PermissionLevel this[SimulatorPermission permission]
        {
            get { return levels[permission]; }
            set
            {
                // Rejected values are ignored without an error. Example: setting ReadOnly on a
                // Yes/No permission keeps its current level.
                if (!Fixed.Contains(permission) && GetAllowedLevels(permission).Contains(value))
                {
                    levels[permission] = value;
                }
            }
        }

        public IEnumerable<PermissionLevel> GetAllowedLevels(SimulatorPermission permission)
        {
            switch (permission)
            {
                case SimulatorPermission.NewProject:
                case SimulatorPermission.AddDuplicateScenario:
                case SimulatorPermission.RenameScenario:
                case SimulatorPermission.UtilityReport:
                case SimulatorPermission.ExcelReport:
                case SimulatorPermission.PowerPointReport:
                case SimulatorPermission.ClientSimulations:
                    // Permissions not listed in this switch fall to the default branch and take
                    // Full, ReadOnly or Hide.
                    return new[] { PermissionLevel.Yes, PermissionLevel.No };
                case SimulatorPermission.ProjectDataMenuItem:
                case SimulatorPermission.AttributeInfoButton:
                case SimulatorPermission.ConditionalPriceButton:
                case SimulatorPermission.PricingInfoButton:
                case SimulatorPermission.ProhibitionsButton:
                case SimulatorPermission.SimulationMethodSettings:
                case SimulatorPermission.ExponentButton:
                case SimulatorPermission.NettedSharesButton:
                    return new[] { PermissionLevel.Show, PermissionLevel.Hide };
                default:
                    return new[] { PermissionLevel.Full, PermissionLevel.ReadOnly, PermissionLevel.Hide };
            }
        }

        /// <summary>
        /// The levels as stored in a project file: one entry for each permission.
        /// </summary>
        public Setting[] Settings
        {
            // Holds one entry for each enum value, because the constructor fills the dictionary
            // for all of them.
            get { return levels.Select(kv => new Setting { Permission = kv.Key, Level = kv.Value }).ToArray(); }
            set
            {
                foreach (var setting in value)
                {
                    // Loaded levels pass the same checks, so a stored level that is not allowed
                    // leaves the default in place.
                    this[setting.Permission] = setting.Level;
                }
            }
        }

        public class Setting
        {
            public SimulatorPermission Permission { get; set; }

            public PermissionLevel Level { get; set; }
        }
    }
}
