/*
 * Saves the selected XMLA database name with the base snapshot data, and later restores the
 * database and cube through a chain of background workers. The restore first waits until the data
 * source has a database list. It then selects the saved database and waits for its cubes, selects
 * the saved cube and waits for its measure groups, and finally calls the caller's continuation.
 * Each stage blocks its worker thread on a ManualResetEvent that a data source event releases,
 * while the property assignments run in ProgressChanged handlers. The failures this code detects
 * go to restoreErrors and do not stop the chain.
 */
namespace Synetors.Olap.Xmla
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using Synetors.Olap.Data;
    using Synetors.Olap.Data.Xmla;

    internal class XmlaDataSourceSnapshot : DataSourceSnapshot
    {
        protected override void GetDataSourceSpecificProperties(DataSourceBase dataSource)
        {
            XmlaDataSource xmlaDataSource = (XmlaDataSource)dataSource;
            // With no database selected, the saved name stays null.
            this.DatabaseUniqueName = xmlaDataSource.Database != null ? xmlaDataSource.Database.UniqueName : null;
        }

        protected override void GetDataSourceType()
        {
            this.DataSourceType = DataSourceType.Xmla;
        }

        /// <summary>
        /// Each worker's completion starts the next stage, so the continuation runs only after the
        /// database and cube steps have finished or been skipped.
        /// </summary>
        protected override void RestoreDataSourceSpecificProperties(RunWorkerCompletedEventHandler continuation)
        {
            var waitDatabaseWorker = this.GetWaitDatabasesWorker();
            waitDatabaseWorker.RunWorkerCompleted += (s, e) => this.RestoreDatabase(continuation);
            waitDatabaseWorker.RunWorkerAsync();
        }

        private void RestoreDatabase(RunWorkerCompletedEventHandler continuation)
        {
            // With no saved database, the database step is skipped and the cube step starts at
            // once.
            if (string.IsNullOrEmpty(this.DatabaseUniqueName))
            {
                this.RestoreCube(continuation);
                return;
            }
            var databaseRestoreWorker = GetDatabaseRestoreWorker();
            databaseRestoreWorker.RunWorkerCompleted += (s, e) => this.RestoreCube(continuation);
            databaseRestoreWorker.RunWorkerAsync();
        }

        private void RestoreCube(RunWorkerCompletedEventHandler continuation)
        {
            // A cube worker runs only when the saved cube differs from the current one. For
            // example, a null Cube with an empty CubeUniqueName goes straight to the continuation,
            // as does a current cube whose UniqueName equals the saved name.
            if ((this.datasource.Cube == null && !string.IsNullOrWhiteSpace(this.CubeUniqueName))
                || (this.datasource.Cube != null && this.datasource.Cube.UniqueName != this.CubeUniqueName))
            {
                var cubeWorker = this.GetCubeRestoreWorker();
                cubeWorker.RunWorkerCompleted += continuation;
                cubeWorker.RunWorkerAsync();
            }
            else
            {
                // Called synchronously with a null sender and null arguments, so the continuation
                // must not rely on either.
                continuation(null, null);
            }
        }

        private BackgroundWorker GetWaitDatabasesWorker()
        {
            XmlaDataSource xmlaDataSource = (XmlaDataSource)this.datasource;
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                ManualResetEvent mre = null;

                // Without connection settings no database list can arrive, so an error is recorded
                // and the worker ends without waiting.
                if (xmlaDataSource.ConnectionSettings.HasConnectionSettings)
                {
                    if (xmlaDataSource.Databases == null)
                    {
                        PropertyChangedEventHandler dataSourcePropertyChanged = null;
                        dataSourcePropertyChanged = (s1, e1) =>
                {
                    if (e1.PropertyName == "Databases")
                    {
                        mre.Set();
                        this.datasource.PropertyChanged -= dataSourcePropertyChanged;
                    }
                };
                        mre = new ManualResetEvent(false);
                        this.datasource.PropertyChanged += dataSourcePropertyChanged;
                        // Checked again after subscribing because the list may have been set
                        // between the first check and the subscription; without this check the
                        // wait could never end.
                        if (xmlaDataSource.Databases != null)
                        {
                            this.datasource.PropertyChanged -= dataSourcePropertyChanged;
                            mre.Set();
                        }
                    }
                }
                else
                {
                    this.restoreErrors.AppendLine(this.GetResourceStringValueByKey("ServerUriNotSet"));
                }

                if (mre != null)
                {
                    mre.WaitOne();
                }
            };
            return worker;
        }

        private BackgroundWorker GetDatabaseRestoreWorker()
        {
            XmlaDataSource xmlaDataSource = (XmlaDataSource)this.datasource;
            var databaseWorker = new BackgroundWorker();
            databaseWorker.WorkerReportsProgress = true;
            databaseWorker.DoWork += (s, e) =>
            {
                if (string.IsNullOrEmpty(this.DatabaseUniqueName))
                {
                    return;
                }

                ManualResetEvent mre = null;

                // When the saved database is already selected, nothing is loaded and no wait
                // occurs.
                if (xmlaDataSource.Database == null || xmlaDataSource.Database.UniqueName != DatabaseUniqueName)
                {
                    EventHandler<LoadCubesCompletedEventArgs> loadCubesCompleted = null;
                    loadCubesCompleted = (s1, e1) =>
                {
                    this.datasource.LoadCubesCompleted -= loadCubesCompleted;
                    mre.Set();
                };

                    try
                    {
                        // First throws when no database has the saved name; the catch records the
                        // message and mre stays null, so the worker ends without waiting.
                        var targetDatabase = xmlaDataSource.Databases.First(element => element.UniqueName == this.DatabaseUniqueName);
                        mre = new ManualResetEvent(false);
                        this.datasource.LoadCubesCompleted += loadCubesCompleted;

                        // The database is assigned in ProgressChanged, outside DoWork. The handler
                        // is subscribed before this call so that LoadCubesCompleted cannot be
                        // missed.
                        databaseWorker.ReportProgress(100, targetDatabase);
                    }
                    catch (Exception ex)
                    {
                        this.restoreErrors.AppendLine(ex.Message);
                    }
                }

                if (mre != null)
                {
                    mre.WaitOne();
                }
            };

            databaseWorker.ProgressChanged += (s, e) => xmlaDataSource.Database = (Data.Xmla.IDatabase)e.UserState;

            return databaseWorker;
        }

        private BackgroundWorker GetCubeRestoreWorker()
        {
            // Shared by DoWork and ProgressChanged; ProgressChanged sets it to null after
            // releasing the wait itself.
            ManualResetEvent mre = null;
            var cubeWorker = new BackgroundWorker();
            cubeWorker.WorkerReportsProgress = true;
            cubeWorker.DoWork += (s, e) =>
            {
                mre = new ManualResetEvent(false);
                EventHandler<System.ComponentModel.AsyncCompletedEventArgs> loadMeasureGroupsCompleted = null;
                loadMeasureGroupsCompleted = (s1, e1) =>
                    {
                        this.datasource.LoadMeasureGroupsCompleted -= loadMeasureGroupsCompleted;
                        if (mre != null)
                        {
                            mre.Set();
                        }
                    };

                this.datasource.LoadMeasureGroupsCompleted += loadMeasureGroupsCompleted;
                cubeWorker.ReportProgress(100);
                // A copy is taken because ProgressChanged may null mre meanwhile; if it already
                // has, the wait is skipped, otherwise the copied event is set later or is already
                // set.
                var waitEvent = mre;
                if (waitEvent != null)
                {
                    waitEvent.WaitOne();
                }
            };

            cubeWorker.ProgressChanged += (s, e) =>
            {
                // A null lookup result means the saved cube is not among the loaded cubes.
                var targetCube = this.datasource.Cubes[this.CubeUniqueName];

                if (targetCube == null)
                {
                    mre.Set();
                    mre = null;
                    this.restoreErrors.AppendLine(string.Format(this.GetResourceStringValueByKey("CubeNotFound"), this.CubeUniqueName));
                    return;
                }

                this.datasource.Cube = targetCube;

                // Already loaded measure groups raise no completion event to wait for, so the
                // worker is released here.
                if (((Data.Base.Cube)this.datasource.Cube).MeasureGroupsLoaded)
                {
                    mre.Set();
                    mre = null;
                }
            }; 
            return cubeWorker;
        }

        protected internal override string GetResourceStringValueByKey(string key)
        {
            // Local resources take precedence; the base lookup is used only when this one yields
            // null or an empty string.
            string resource = SR.GetString(key);
            if (string.IsNullOrEmpty(resource))
            {
                resource = base.GetResourceStringValueByKey(key);
            }
            return resource;
        }
    }
}
