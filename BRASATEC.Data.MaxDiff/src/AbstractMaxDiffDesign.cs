/*
 * Builds MaxDiff experimental designs. CreateDesign validates the requested sizes, reserves a
 * memory-mapped buffer big enough for every version, then runs the iterations in parallel. Each
 * iteration fills its own MaxDiffDesignData through the subclass's ComputeVersions and is scored
 * on one-way, pairwise and positional balance. The best-scoring iteration is kept as m_iBestSeed,
 * after which WriteVersions produces the final versions and a text summary is appended to the
 * results. GetVersion later reads one version back from the buffer as a sets-by-items grid, while
 * the protected helpers keep the frequency tables, test whether a version's items are linked, and
 * reorder a set to even out positional counts.
 */
namespace BRASATEC.Data.MaxDiff {
    /// <summary>
    /// CreateDesign fills every field, and InitializeMaxDiffData, GetVersion and the summary all
    /// read them, so CreateDesign must run first; Dispose releases the shared buffer.
    /// </summary>
    internal abstract class AbstractMaxDiffDesign : System.IDisposable {
        #region Member Data

        /// <summary>
        /// Holds every version back to back, each as a fixed-size block of 32-bit integers: five
        /// header ints followed by the sets in row order. It is created by CreateDesign and
        /// released by Dispose.
        /// </summary>
        protected System.IO.MemoryMappedFiles.MemoryMappedFile m_oDesignStream;
        protected int m_iNumberOfChoices;
        protected int m_iNumberOfSets;
        protected int m_iChoicesPerSet;
        protected int m_iNumberOfIterations;
        protected int m_iNumberOfVersions;
        protected int m_iRandomSeed;
        /// <summary>
        /// The 1-based progress step number of the winning iteration, not the loop index; it is 1
        /// when only one iteration is run.
        /// </summary>
        protected int m_iBestSeed;
        protected bool m_bPermitIndeterminant;
        protected System.Collections.Generic.List<Prohibition> m_aoProhibitions;
        protected double m_bTheoreticalBest;

        protected int MAXPROHIBATTEMPTS;
        protected int MAXPROHIBATTEMPTS2;
        protected int MAXDUPATTEMPTS;
        protected int MAXDUPATTEMPTS2;
        protected int MAXINDETATTEMPTS;
        protected int MAXINDETATTEMPTS2;

        #endregion Member Data

        #region Create Designs

        /// <summary>
        /// The field is nulled after disposing, so a second call does nothing and GetVersion then
        /// returns false.
        /// </summary>
        public void Dispose() {
            if (m_oDesignStream != null) {
                m_oDesignStream.Dispose();
                m_oDesignStream = null;
            }
        }
        /// <summary>
        /// Returns true on success, or false with the reason in strResults. strResults is reset to
        /// empty at the start; on success it receives whatever WriteVersions adds, followed by the
        /// summary. Every setting is stored in fields, so the object describes one design at a
        /// time.
        /// </summary>
        public virtual bool CreateDesign(
            BRASATEC.Application.IProgressMeter oProgress,
            int iNumberOfVersions,
            int iNumberOfChoices,
            int iNumberOfSets,
            int iChoicesPerSet,
            int iNumberOfIterations,
            bool bPermitIndeterminant,
            int iRandomSeed,
            System.Collections.Generic.List<Prohibition> aoProhibitions,
            ref string strResults
        ) {
            try {
                strResults = "";

                // These checks run before any field is assigned, so a rejected request leaves the
                // earlier settings in place.
                if (iChoicesPerSet > iNumberOfChoices) {
                    throw new System.Exception(string.Format("The requested number of items per set ({0}) is greater than the number of items ({1}).", iChoicesPerSet, iNumberOfChoices));
                }
                // Get bionomial coefficients for f(numItems,numItemsPerSet)
                long lMaxSets = BinomialCoefficient(iNumberOfChoices, iChoicesPerSet);
                // BinomialCoefficient returns long.MaxValue when the count overflows, so very
                // large item pools never fail this check. Example: 8 items in sets of 4 give 70
                // distinct sets, so asking for 71 sets is rejected.
                if (iNumberOfSets > lMaxSets) {
                    throw new System.Exception(string.Format("The requested number of sets ({0}) is greater than the possible number of unique sets ({1}).", iNumberOfSets, lMaxSets));
                }

                // Make space for maximum size.
                long lVersionSize = ((iNumberOfSets * iChoicesPerSet) + 5) << 2; // 5 is key1 chars 1-4, seed, numitems, sets, itemsperset.

                // Store sets in memory-mapped file for potential concurrency.  Design space is large enough to handle largest design, but no larger.
                long lDesignSize = lVersionSize * iNumberOfVersions;
                // Each version takes ((sets × items per set) + 5) × 4 bytes; e.g. 12 sets of 4
                // items give (48 + 5) × 4 = 212 bytes, so 300 versions need 63,600 bytes. The map
                // gets a generated unique name and stays open until Dispose.
                m_oDesignStream = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateNew(BRASATEC.UniqueIdentifier.Generate(), lDesignSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.ReadWrite); // Dispose in Dispose.

                // These fields must be set before InitializeMaxDiffData is called, because it
                // sizes every array from them.
                m_iNumberOfVersions = iNumberOfVersions;
                m_iNumberOfChoices = iNumberOfChoices;
                m_iNumberOfSets = iNumberOfSets;
                m_iChoicesPerSet = iChoicesPerSet;
                m_iNumberOfIterations = iNumberOfIterations;

                // Based on the number of iterations, determine the maximum number of individual designs we can continue to generate if we
                // don't find a connected design.
                MAXINDETATTEMPTS = System.Math.Max(m_iNumberOfIterations, 1000);
                // Example: 250 iterations give limits of 1000 and 500; 5000 iterations give 5000
                // and 2500.
                MAXINDETATTEMPTS2 = MAXINDETATTEMPTS >> 1;

                m_bPermitIndeterminant = bPermitIndeterminant;

                // A zero seed requests a fresh one. Four non-zero random bytes form an Int32 that
                // can never be zero, though it may be negative, and that value is what the summary
                // reports.
                if (iRandomSeed == 0) { // Random seed
                    System.Security.Cryptography.RNGCryptoServiceProvider oRandom = new System.Security.Cryptography.RNGCryptoServiceProvider();
                    byte[] aiSeeds = new byte[4]; // 32 bits
                    oRandom.GetNonZeroBytes(aiSeeds);
                    m_iRandomSeed = System.BitConverter.ToInt32(aiSeeds, 0);
                }
                else {
                    m_iRandomSeed = iRandomSeed;
                }

                // The list is kept by reference, not copied; ProhibitedPair and the summary call
                // into it, so it must be non-null.
                m_aoProhibitions = aoProhibitions;

                // Progress reporting is optional, and every use below checks for null.
                if (oProgress != null) {
                    oProgress.EnableVisualProgress(true);
                    oProgress.EnableCancel(true);
                    oProgress.Begin();
                    oProgress.SetPosition(0, "Creating Experiment");
                }

                m_iBestSeed = 0;
                MaxDiffDesignData oBestData;
                // With more than one iteration, each one is built and scored independently. The
                // best is picked on one-way spread first, then two-way, then positional, where
                // each later score only breaks ties in the one before. Example: (0.5, 1.2, 0.3)
                // loses to (0.5, 1.1, 0.9) because the one-way values tie and the second has the
                // lower two-way value.
                if (iNumberOfIterations > 1) {
                    // Generate many versions of the design and select the one with the lowest standard deviations.
                    int iProgress = 0;

                    // Item 1 is iteration, Item 2 is 1-way sum deviation from mean, Item 3 is 2-way sum deviation from mean, Item 4 is positional sum deviation from mean.
                    System.Tuple<int, double, double, double> oMin = new System.Tuple<int, double, double, double>(-1, double.MaxValue, double.MaxValue, double.MaxValue);
                    // Guards the merge of each thread's winner into oMin in the final delegate.
                    object sync = new object();
                    // Each worker thread starts from the current oMin (the double.MaxValue
                    // sentinel for the earliest threads) and keeps its own best in localState. The
                    // last delegate merges that best under the lock.
                    System.Threading.Tasks.Parallel.For(
                        0,
                        m_iNumberOfIterations,
                        () => oMin,
                        (iIter, loopState, localState) => {
                            // The step counter is shared across threads, so the step rather than
                            // iIter numbers the iteration in the progress text and becomes
                            // m_iBestSeed; steps run from 1 to m_iNumberOfIterations. Example:
                            // step 25 of 200 sets the meter to 12 percent.
                            int iStep = System.Threading.Interlocked.Increment(ref iProgress);

                            if (oProgress != null) {
                                string strStep = string.Format("Running iteration {0} of {1}...", iStep, m_iNumberOfIterations);
                                oProgress.SetPosition((int)(((double)iStep / m_iNumberOfIterations) * 100.0), strStep);
                            }
                            // Stopping and throwing makes Parallel.For raise an
                            // AggregateException, which the catch at the end turns into the result
                            // message.
                            if (oProgress != null && oProgress.CheckForCancel()) {
                                loopState.Stop();
                                throw new System.Exception("The operation was canceled.");
                            }

                            // Each iteration gets its own data object and random generator, so
                            // threads share no tables.
                            MaxDiffDesignData oDesignData = InitializeMaxDiffData();

                            try {
                                // ComputeVersions receives iStep. Any exception stops further
                                // iterations and is rethrown, so it surfaces inside Parallel.For's
                                // AggregateException.
                                ComputeVersions(oDesignData, oProgress, iStep);
                            }
                            catch (System.Exception) {
                                loopState.Stop();
                                throw;
                            }

                            // If this iteration is better than the best so far, record it.
                            double dOneWaySD = oDesignData.AggregateOneWay.StdDev();
                            // The two-way spread uses only the lower triangle without the
                            // diagonal, while the positional spread uses every item-by-position
                            // cell.
                            double dTwoWaySD = oDesignData.AggregateTwoWay.StdDevMatrix();
                            double dPositionsSD = oDesignData.PositionFrequencies.StdDev2D();

                            // Comparisons are strict, so a later iteration with identical scores
                            // does not replace the earlier one held by this thread.
                            if (dOneWaySD < localState.Item2
                                || (
                                    dOneWaySD == localState.Item2
                                    && (
                                        dTwoWaySD < localState.Item3
                                        || (
                                            dTwoWaySD == localState.Item3
                                            && dPositionsSD < localState.Item4
                                        )
                                    )
                                )
                            ) {
                                return new System.Tuple<int, double, double, double>(iStep, dOneWaySD, dTwoWaySD, dPositionsSD);
                            }

                            return localState;
                        },
                        localState => {
                            // After a cancel, the per-thread results are discarded rather than
                            // merged.
                            if (oProgress != null && oProgress.CheckForCancel()) {
                                return;
                            }
                            lock (sync) {
                                // Same ordering as in the loop body, applied across threads.
                                // Threads finish in any order, so a tie between threads goes to
                                // whichever merges first.
                                if (localState.Item2 < oMin.Item2
                                    || (
                                        localState.Item2 == oMin.Item2
                                        && (
                                            localState.Item3 < oMin.Item3
                                            || (
                                                localState.Item3 == oMin.Item3
                                                && localState.Item4 < oMin.Item4
                                            )
                                        )
                                    )
                                ) {
                                    oMin = localState;
                                }
                            }
                        }
                    );
                    m_iBestSeed = oMin.Item1;
                }
                else {
                    m_iBestSeed = 1;
                }

                // Write out best version.  We already know it's best, so don't recompute.
                oBestData = InitializeMaxDiffData();

                // The summary below prints oBestData, so its aggregate tables hold only what
                // WriteVersions adds to this freshly initialized object.
                WriteVersions(oBestData, oProgress, lVersionSize, ref strResults);

                if (oProgress != null) {
                    oProgress.EnableVisualProgress(false);
                    oProgress.End();
                }

                // Appended after WriteVersions, so any text it wrote into strResults comes first.
                strResults += SummarizeTotalOneWayAndJoint(oBestData);
            }
            catch (System.AggregateException ae) {
                // Several threads may fail with the same message, such as the cancel message.
                // Duplicates are dropped and the distinct messages are joined with CRLF.
                string strSep = "";
                System.Collections.Generic.HashSet<string> aoMsg = new System.Collections.Generic.HashSet<string>();
                foreach (System.Exception oException in ae.InnerExceptions) {
                    if (aoMsg.Add(oException.Message)) {
                        strResults += strSep + oException.Message;
                        strSep = "\r\n";
                    }
                }
                return false;
            }
            catch (System.Exception oException2) {
                // Other failures, such as the size checks above, replace strResults with just the
                // message.
                strResults = oException2.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false with a null grid if no design exists or iVersion lies past the last
        /// version. Otherwise it reads the block at iVersion × version size and rebuilds it as a
        /// sets-by-items array.
        /// </summary>
        public bool GetVersion(int iVersion, out int[,] aiVersion) {
            aiVersion = null;
            if (m_oDesignStream == null) { return false; }
            int iTotalSetSpace = (m_iNumberOfSets * m_iChoicesPerSet);
            long lSetSpace = iTotalSetSpace + 5;
            long lVersionSize = lSetSpace << 2; // 5 is key1 chars 1-4, seed, numitems, sets, itemsperset.
            long lStart = lVersionSize * iVersion;

            // Versions are 0-based. Example: with 3 versions, version 3 would end at 4 × size,
            // beyond the 3 × size buffer, so the call returns false.
            if (lVersionSize * m_iNumberOfVersions < lStart + lVersionSize) {
                return false; // If the version doesn't exist in the file, it has been asked for in error.
            }

            aiVersion = new int[m_iNumberOfSets, m_iChoicesPerSet];
            int[] aiRead = new int[iTotalSetSpace]; // We don't need storage for the id part for this purpose.
            // The view covers only this version's block, so the offsets below are relative to its
            // start.
            using (System.IO.MemoryMappedFiles.MemoryMappedViewAccessor reader = m_oDesignStream.CreateViewAccessor(lStart, lVersionSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read)) {
                // Skip some header data we don't really require
                reader.ReadInt32(0); // Key (string)
                // The five header ints at offsets 0 to 16 are read and discarded; set data starts
                // at byte 20.
                reader.ReadInt32(4);
                reader.ReadInt32(8);
                reader.ReadInt32(12);
                reader.ReadInt32(16);

                reader.ReadArray(20, aiRead, 0, iTotalSetSpace);

                // Copy to 2D array from flattened 1D array.
                int idrd = 0;
                // Data is stored row by row: item j of set i sits at flat index i × items per set
                // + j.
                for (int i = 0; i < m_iNumberOfSets; i++) {
                    for (int j = 0; j < m_iChoicesPerSet; j++) {
                        aiVersion[i, j] = aiRead[idrd++];
                    }
                }
            }
            return true;
        }

        #endregion Create Designs

        #region Utility Methods

        /// <summary>
        /// Called once per iteration from the parallel loop, with a fresh data object and the
        /// 1-based step number. Several calls can run at once, so an override must touch only
        /// oDesignData and fields that are only read.
        /// </summary>
        protected abstract void ComputeVersions(MaxDiffDesignData oDesignData, BRASATEC.Application.IProgressMeter oProgress, int iIter);
        /// <summary>
        /// Called once after the best iteration is known, with a fresh data object, the byte size
        /// of one version block and the results string.
        /// </summary>
        protected abstract void WriteVersions(MaxDiffDesignData oDesignData, BRASATEC.Application.IProgressMeter oProgress, long lVersionSize, ref string strResults);

        /// <summary>
        /// Every table starts zero-filled and is sized from the fields CreateDesign sets: the
        /// two-way tables are items × items, the positional counts items × positions, and Design is
        /// sets × items per set.
        /// </summary>
        protected MaxDiffDesignData InitializeMaxDiffData() {
            MaxDiffDesignData oDesignData = new MaxDiffDesignData() {
                IndividualOneWay = new int[m_iNumberOfChoices],
                IndividualTwoWay = new int[m_iNumberOfChoices][],
                Selected = new bool[m_iNumberOfChoices],
                SelectedItems = new int[m_iNumberOfChoices],
                Key1 = new int[m_iNumberOfSets],
                Key2 = new int[m_iChoicesPerSet],
                AggregateOneWay = new int[m_iNumberOfChoices],
                AggregateTwoWay = new int[m_iNumberOfChoices][],
                Random = new MTRandomGenerator(),
                Design = new int[m_iNumberOfSets][],
                PositionFrequencies = new int[m_iNumberOfChoices][],
            };
            for (int i = 0; i < m_iNumberOfChoices; i++) {
                oDesignData.IndividualTwoWay[i] = new int[m_iNumberOfChoices];
                oDesignData.AggregateTwoWay[i] = new int[m_iNumberOfChoices];
                oDesignData.PositionFrequencies[i] = new int[m_iChoicesPerSet];
            }
            for (int i = 0; i < m_iNumberOfSets; i++) {
                oDesignData.Design[i] = new int[m_iChoicesPerSet];
            }
            return oDesignData;
        }

        /// <summary>
        /// This function is used to repair position frequencies.  It is used to rebalance positional sums where each item was repeated r times at each position.
        /// </summary>
        protected void BalancePositionally(MaxDiffDesignData oDesignData, int iKey) {
            // Design[iKey] is rewritten in place, so its items are first copied out in the order
            // Key2 gives. PositionFrequencies is only read here, never updated.
            int i;
            int[] aiItems = new int[m_iChoicesPerSet];
            for (i = 0; i < m_iChoicesPerSet; i++) {
                aiItems[i] = oDesignData.Design[iKey][oDesignData.Key2[i]];
            }

            // Each item's score is the gap between its most-used and least-used positions; e.g.
            // counts [2,0,1] give 2.
            int[] aiBestScore = new int[m_iChoicesPerSet];
            for (i = 0; i < m_iChoicesPerSet; i++) {
                int iItem = aiItems[i];
                int iMin = oDesignData.PositionFrequencies[iItem][0];
                int iMax = oDesignData.PositionFrequencies[iItem][0];
                for (int j = 1; j < m_iChoicesPerSet; j++) {
                    iMin = System.Math.Min(iMin, oDesignData.PositionFrequencies[iItem][j]);
                    iMax = System.Math.Max(iMax, oDesignData.PositionFrequencies[iItem][j]);
                }
                aiBestScore[i] = (iMax - iMin);
            }

            // Sorts the items by descending spread, shifting the ones in between down so that
            // equal spreads keep their earlier order. The most unbalanced items then choose their
            // positions first.
            for (i = 0; i < (m_iChoicesPerSet - 1); i++) {
                int iBest = aiBestScore[i];
                int iSite = i;
                for (int j = i + 1; j < m_iChoicesPerSet; j++) {
                    if (aiBestScore[j] > iBest) {
                        iBest = aiBestScore[j];
                        iSite = j;
                    }
                }
                if (iSite > i) {
                    int iItem = aiItems[iSite];
                    for (int j = iSite; j > i; j--) {
                        aiBestScore[j] = aiBestScore[j - 1];
                        aiItems[j] = aiItems[j - 1];
                    }
                    aiBestScore[i] = iBest;
                    aiItems[i] = iItem;
                }
            }
            bool[] aiPlaced = new bool[m_iChoicesPerSet];
            // Each item except the last takes the unplaced position where it has appeared least.
            // Its own index i is the default, and only a strictly lower count moves it; if i is
            // already taken, int.MaxValue makes the first unplaced position the starting
            // candidate. Example: C [0,3,0], A [2,0,1] and B [1,1,1] sort as C, A, B; C stays at
            // 0, A at 1, and B fills 2.
            for (i = 0; i < (m_iChoicesPerSet - 1); i++) {
                int iItem = aiItems[i];
                int iMin;
                int iIndex;
                if (aiPlaced[i]) {
                    iMin = 0;
                    iIndex = int.MaxValue;
                }
                else {
                    iMin = i;
                    iIndex = oDesignData.PositionFrequencies[iItem][i];
                }
                for (int j = 0; j < m_iChoicesPerSet; j++) {
                    if (oDesignData.PositionFrequencies[iItem][j] < iIndex) {
                        if (!aiPlaced[j]) {
                            iIndex = oDesignData.PositionFrequencies[iItem][j];
                            iMin = j;
                        }
                    }
                }

                oDesignData.Design[iKey][iMin] = iItem;
                aiPlaced[iMin] = true;
            }

            // Place the remaining item in the open position.
            for (int j = 0; j < m_iChoicesPerSet; j++) {
                // After the loop, i equals items per set minus 1, which indexes the last sorted
                // item. With one item per set the loop never runs and that item goes to position
                // 0.
                if (!aiPlaced[j]) {
                    oDesignData.Design[iKey][j] = aiItems[i];
                    break;
                }
            }
        }

        /// <summary>
        /// This function fills an array by visiting each itemset, checking if the item is in the array.
        /// If it is there, all other items in the set are added until the array is filled.  Since items are visited during an iteration,
        /// we arrive at a 2nd iteration during the fill.
        /// </summary>
        protected bool CheckConnectivity(MaxDiffDesignData oDesignData, int iVersion, ref string strResults) {
            // aiTemp works as a queue of reached items, with k as its length. Starting from the
            // first item of the first set, each queued item pulls in every item that shares a set
            // with it. Example: sets {0,1} and {2,3} over four items reach only 0 and 1, so k is 2
            // and the version lacks connectivity.
            int[] aiTemp = new int[m_iNumberOfChoices];
            bool[] aiAdded = new bool[m_iNumberOfChoices];

            int k = 0;
            aiTemp[k++] = oDesignData.Design[0][0];
            aiAdded[oDesignData.Design[0][0]] = true;
            for (int i = 0; i < k; i++) {
                for (int j = 0; j < m_iNumberOfSets; j++) {
                    for (int m = 0; m < m_iChoicesPerSet; m++) {
                        if (aiTemp[i] == oDesignData.Design[j][m]) {
                            for (int n = 0; n < m_iChoicesPerSet; n++) {
                                int n2 = oDesignData.Design[j][n];
                                if (!aiAdded[n2]) {
                                    aiAdded[n2] = true;
                                    aiTemp[k++] = n2;
                                }
                                // These breaks only end the search early once every item has been
                                // reached.
                                if (k == m_iNumberOfChoices) { break; }
                            }
                        }
                        if (k == m_iNumberOfChoices) { break; }
                    }
                    if (k == m_iNumberOfChoices) { break; }
                }
                if (k == m_iNumberOfChoices) { break; }
            }
            if (k != m_iNumberOfChoices) {
                // A negative iVersion suppresses the message; otherwise strResults is overwritten,
                // not appended, and the version number is shown 1-based.
                if (iVersion >= 0) {
                    strResults = string.Format("WARNING:  Sets in design #{0} lack connectivity of items.  Items are not all directly or indirectly compared.  This may be due to too few sets per respondent, too many items, or too many level prohibitions.  Data at the individual level are indeterminate and do not support stable individual-level estimation of item scores.\n\n", iVersion + 1);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// This function checks if a pair of items is prohibited by evaluating the list.
        /// </summary>
        protected bool ProhibitedPair(int iItem1, int iItem2) {
            // An item paired with itself counts as prohibited, which keeps the diagonal out of the
            // two-way statistics in the summary.
            if (iItem1 == iItem2) {
                return true;
            }
            // Requires m_aoProhibitions to be non-null. Whether a match depends on item order is
            // decided by Prohibition.IsMatch.
            return m_aoProhibitions.Exists(p => p.IsMatch(iItem1, iItem2));
        }

        /// <summary>
        /// This function subtracts each set in the design from the appropriate arrays.
        /// </summary>
        protected void SubtractDesign(MaxDiffDesignData oDesignData) {
            // Reverses the counts one whole design contributed, set by set, through the one-way
            // and two-way helpers.
            SubtractTwoWay(oDesignData, oDesignData.Design[0], m_iChoicesPerSet);
            SubtractOneWay(oDesignData.IndividualOneWay, oDesignData.Design[0], m_iChoicesPerSet);
            for (int i = 1; i < m_iNumberOfSets; i++) {
                SubtractTwoWay(oDesignData, oDesignData.Design[i], m_iChoicesPerSet);
                SubtractOneWay(oDesignData.IndividualOneWay, oDesignData.Design[i], m_iChoicesPerSet);
            }
        }

        /// <summary>
        /// This function subtracts the items in a set from the 1-way frequency array.
        /// </summary>
        protected void SubtractOneWay(int[] aiOneWay, int[] aiSelect, int iNumberOfItemsFound) {
            for (int i = 0; i < iNumberOfItemsFound; i++) {
                // There is no lower bound here, so unlike the two-way table these counts can fall
                // below zero.
                aiOneWay[aiSelect[i]]--;
            }
        }

        /// <summary>
        /// This function subtracts the items in a set from the appropriate index in the 2-way joint frequency array.
        /// </summary>
        protected void SubtractTwoWay(MaxDiffDesignData oDesignData, int[] aiSelect, int iNumberOfItemsFound) {
            for (int i = 0; i < iNumberOfItemsFound; i++) {
                for (int j = 0; j < iNumberOfItemsFound; j++) {
                    // Cells already at zero are left alone, so the two-way table never goes
                    // negative. Every ordered pair in the set, including each item with itself, is
                    // lowered once.
                    if (oDesignData.IndividualTwoWay[aiSelect[i]][aiSelect[j]] > 0) {
                        oDesignData.IndividualTwoWay[aiSelect[i]][aiSelect[j]]--;
                    }
                }
            }
        }

        /// <summary>
        /// This function adds the selected items in a set to the appropriate index in the 2-way joint frequency array
        /// </summary>
        protected void UpdateTwoWay(MaxDiffDesignData oDesignData, int iNumberOfItemsFound, int[][] aaiTwoWay, params int[] aiSelect) {
            // The last of the first iNumberOfItemsFound entries is the newly added item, and it is
            // paired with each entry up to and including itself, in both directions. Example:
            // {3,5,7} with a count of 3 raises [7][3], [3][7], [7][5] and [5][7] by one and [7][7]
            // by two.
            for (int i = 0; i < iNumberOfItemsFound; i++) {
                aaiTwoWay[aiSelect[iNumberOfItemsFound - 1]][aiSelect[i]]++;
                if (aaiTwoWay[aiSelect[iNumberOfItemsFound - 1]][aiSelect[i]] >= System.Int32.MaxValue - 1) { // Indicate failure if an array element nears overflow.
                    throw new System.Exception("The joint frequency array cannot handle items occurring more than approximately 2 billion times.  The problem may be too complex.");
                }
                aaiTwoWay[aiSelect[i]][aiSelect[iNumberOfItemsFound - 1]]++;
            }
        }

        #endregion Utility Methods

        #region Summarize and Query Design

        /// <summary>
        /// Reports the settings, then three tables, each with its mean and population standard
        /// deviation computed as sqrt((sum of squares − sum²/n)/n). Example: one-way counts 3, 3,
        /// 4, 2 give sum 12 and squares 38, so (38 − 36)/4 = 0.5, an SD of about 0.70711 around a
        /// mean of 3.
        /// </summary>
        protected string SummarizeTotalOneWayAndJoint(MaxDiffDesignData oDesignData) {
            System.Text.StringBuilder oResult = new System.Text.StringBuilder();
            double dMean = 0;
            double dSD = 0;
            double dSS = 0;

            oResult.AppendFormat("Number of Items (Attributes): {0}\r\n", m_iNumberOfChoices);
            oResult.AppendFormat("Number of Items per Set: {0}\r\n", m_iChoicesPerSet);
            oResult.AppendFormat("Number of Sets per Respondent: {0}\r\n", m_iNumberOfSets);
            oResult.AppendFormat("Number of Versions: {0}\r\n", m_iNumberOfVersions);
            oResult.AppendFormat("Number of Iterations: {0}\r\n", m_iNumberOfIterations);
            oResult.AppendFormat("Random Number Seed: {0}\r\n", m_iRandomSeed);

            if (m_bPermitIndeterminant) {
                oResult.Append("'Allow Individual Designs Lacking Connectivity' selected\r\n");
            }
            if (m_aoProhibitions.Count > 0) {
                oResult.AppendFormat("Number of Prohibitions: {0}\r\n", m_aoProhibitions.Count);
            }

            // m_iBestSeed is the 1-based iteration step, or 1 when only one iteration was run.
            oResult.AppendFormat("Iteration {0} was chosen\r\n", m_iBestSeed);

            oResult.Append("\r\n\r\nOne Way Frequencies:\r\n Item  Times Used\r\n-----------------\r\n");
            for (int i = 0; i < m_iNumberOfChoices; i++) {
                oResult.AppendFormat("{0,5}{1,8}\r\n", i + 1, oDesignData.AggregateOneWay[i]);
                dMean += oDesignData.AggregateOneWay[i];
                dSS += (oDesignData.AggregateOneWay[i] * oDesignData.AggregateOneWay[i]);
            }

            // dMean still holds the sum at this point, so the SD is taken before the sum is
            // divided into the mean.
            if (m_iNumberOfChoices > 0) {
                dSD = System.Math.Sqrt((dSS - ((dMean * dMean) / m_iNumberOfChoices)) / m_iNumberOfChoices);
                dMean /= m_iNumberOfChoices;
            }

            oResult.AppendFormat("\r\nMean = {0}\r\nStd Dev. = {1}\r\n", System.Math.Round(dMean, 5), System.Math.Round(dSD, 5));

            dMean = dSS = 0;
            oResult.Append("\r\n\r\nTwo Way Frequencies:\r\n Item|");
            for (int i = 0; i < m_iNumberOfChoices; i++) {
                oResult.AppendFormat("{0,8}", i + 1);
            }
            oResult.Append("\r\n-----+");
            for (int i = 0; i < m_iNumberOfChoices; i++) {
                oResult.Append("--------");
            }
            oResult.Append("\r\n");

            int iCount = 0;
            for (int i = 0; i < m_iNumberOfChoices; i++) {
                oResult.AppendFormat("{0,5}|", i + 1);
                for (int j = 0; j < m_iNumberOfChoices; j++) {
                    oResult.AppendFormat("{0,8}", oDesignData.AggregateTwoWay[i][j]);
                    // Both (i, j) and (j, i) are counted. The diagonal and prohibited pairs are
                    // printed but left out of the statistics.
                    if (!ProhibitedPair(i, j)) {
                        dMean += oDesignData.AggregateTwoWay[i][j];
                        dSS += (oDesignData.AggregateTwoWay[i][j] * oDesignData.AggregateTwoWay[i][j]);
                        iCount++;
                    }
                }
                oResult.Append("\r\n");
            }

            if (iCount > 0) {
                dSD = System.Math.Sqrt((dSS - ((dMean * dMean) / iCount)) / iCount);
                dMean /= iCount;
            }

            oResult.AppendFormat("\r\nOff Diagonal Non-prohibited Elements\r\nMean = {0}\r\nStd Dev. = {1}\r\n", System.Math.Round(dMean, 5), System.Math.Round(dSD, 5));

            dMean = dSS = 0;
            oResult.Append("\r\n\r\nPositional Frequencies:\r\n          | Pos.");
            for (int i = 0; i < m_iChoicesPerSet; i++) {
                oResult.AppendFormat("{0,8}", i + 1);
            }
            oResult.Append("\r\n----------+-----");
            for (int i = 0; i < m_iChoicesPerSet; i++) {
                oResult.Append("--------");
            }
            oResult.Append("\r\nItem ");

            // Every item-by-position cell counts; e.g. 10 items in sets of 4 give 40 cells.
            iCount = m_iNumberOfChoices * m_iChoicesPerSet;
            for (int i = 0; i < m_iNumberOfChoices; i++) {
                if (i > 0) {
                    oResult.Append("     ");
                }
                oResult.AppendFormat("{0,5}|     ", i + 1);
                for (int j = 0; j < m_iChoicesPerSet; j++) {
                    oResult.AppendFormat("{0,8}", oDesignData.PositionFrequencies[i][j]);
                    dMean += oDesignData.PositionFrequencies[i][j];
                    dSS += (oDesignData.PositionFrequencies[i][j] * oDesignData.PositionFrequencies[i][j]);
                }
                oResult.Append("\r\n");
            }

            if (iCount > 0) {
                dSD = System.Math.Sqrt((dSS - ((dMean * dMean) / iCount)) / iCount);
                dMean /= iCount;
            }

            oResult.AppendFormat("\r\nMean = {0}\r\nStd Dev. = {1}\r\n", System.Math.Round(dMean, 5), System.Math.Round(dSD, 5));

            return oResult.ToString();
        }

        /// <summary>
        /// This function calculates the binomial coefficient = Choose(iNumItems, iItemsPerSet).  If a coefficient
        /// overflows during the calculation, the calculation is cancelled and the maximum long returned.
        /// </summary>
        /// <param name="iItemsPerSet">Number of items chosen per set, r.</param>
        /// <param name="iNumItems">Number of items, n.</param>
        /// <returns>\binom{n}{r}, or long.MaxValue on overflow.</returns>
        protected static long BinomialCoefficient(int iNumItems, int iItemsPerSet) {
            // Builds row iNumItems of Pascal's triangle in place, one row per pass. Example: 4
            // items end at [1,4,6,4,1], so sets of 2 give 6. iItemsPerSet must not exceed
            // iNumItems, which CreateDesign checks before calling.
            long[] aiBionomial = new long[iNumItems + 1];
            for (int i = 0; i <= iNumItems; i++) { // Binomial coefficients from 0 to iNumItems
                aiBionomial[i] = 1;
                for (int j = i - 1; j > 0; j--) { // move backwards so items array already has values from -1 to i-2
                    aiBionomial[j] += aiBionomial[j - 1];
                    // Storing a number above 2.147 billion in each cell can be no good.  This should be very unusual.
                    // We should be able to do better than an Int32 because A would never be visited more than once,
                    // but this seems to be a manifestation of the Lotto problem (see http://demonstrations.wolfram.com/Lotto/)
                    // which I don't fully understand anyway.
                    if (aiBionomial[j] < 0) {
                        // A negative value means the addition wrapped past long.MaxValue, so that
                        // limit is returned without building further rows.
                        return long.MaxValue;
                    }
                }
            }
            return aiBionomial[iItemsPerSet];
        }

        /// <summary>
        /// Tests the lowest bit, so negative odd numbers also return false.
        /// </summary>
        protected static bool IsNumberEven(int i) {
            return (i & 1) == 0;
        }

        /// <summary>
        /// This method is executed after the design is finalized.  The joint counts for each set are tabulated for diagnostic purposes.
        /// </summary>
        protected void AddOneWayAndJointToTotal(MaxDiffDesignData oDesignData) {
            // Adds every ordered pair in each set, including each item with itself, so a diagonal
            // cell equals that item's one-way count. Nothing is cleared here, so repeated calls
            // accumulate.
            for (int i = 0; i < m_iNumberOfSets; i++) {
                for (int j = 0; j < m_iChoicesPerSet; j++) {
                    for (int k = 0; k < m_iChoicesPerSet; k++) {
                        oDesignData.AggregateTwoWay[oDesignData.Design[i][j]][oDesignData.Design[i][k]]++;
                    }
                    oDesignData.AggregateOneWay[oDesignData.Design[i][j]]++;
                }
            }
        }
        #endregion Summarize and Query Design

    }
}
