using System;
using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// An ICube implementation used as a placeholder for string serialized cubes
    /// </summary>
    internal class StringCube : ICube
    {
        /// <summary>
        /// The name is stored as given; a null name gives a cube whose Name and UniqueName are both
        /// null.
        /// </summary>
        public StringCube(string name)
        {
            Name = name;
        }

        public string CatalogName
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        #region ICube Members


        /// <summary>
        /// Returns Name, so a string cube's unique name is the same text it was created from.
        /// </summary>
        public string UniqueName
        {
            get { return this.Name; }
        }

        public string Caption
        {
            get { throw new NotImplementedException(); }
        }

        public string Description
        {
            get { throw new NotImplementedException(); }
        }

        public OlapElementCollection<IMeasure> Measures
        {
            get { throw new NotImplementedException(); }
        }

        public OlapElementCollection<IDimension> Dimensions
        {
            get { throw new NotImplementedException(); }
        }

        public IDimension MeasureDimension
        {
            get { throw new NotImplementedException(); }
        }

        public OlapElementCollection<IMeasureGroup> MeasureGroups
        {
            get { throw new NotImplementedException(); }
        }

        public Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }

    /// <summary>
    /// Every value comes from the constructor and cannot change afterwards; UniqueName mirrors
    /// Name.
    /// </summary>
    internal class StringMeasureGroup : IMeasureGroup
    {
        public StringMeasureGroup(string name, string caption, string description)
        {
            Name = name;
            Caption = caption;
            Description = description;
        }

        public string Description { get; private set; }

        public string Name { get; private set; }

        public string Caption { get; private set; }

        /// <summary>
        /// Returns Name, so two groups with the same name text have the same unique name.
        /// </summary>
        public string UniqueName
        {
            get { return Name; }
        }
    }
}
