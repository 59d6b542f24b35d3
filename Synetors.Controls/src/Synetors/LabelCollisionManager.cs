/*
 * Places text labels around target boxes, or on pie-slice geometry, so that they stay inside a
 * viewport and overlap each other as little as possible. All target boxes, extra-geometry boxes
 * and placed label boxes share one quadtree, and most collision queries walk the leaves a box
 * touches and filter the hits through CheckIntersect, ShouldSkipCollision and BothTargets. Callers
 * add labels and then call StartCollision. In Wise mode this runs an annealing loop that moves one
 * random label per step and reschedules itself through the execution context; other modes run one
 * greedy or radial placement pass. Each label keeps a two-way CollidesWith list, and
 * _overlappingCount is adjusted as those lists turn empty or non-empty. Labels whose state changed
 * are gathered in _movedLabels and handed to LabelsMoved.
 */
namespace Synetors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;


	using Synetors;
	using System.Windows;
	using Synetors.Controls;
    using System.Windows.Controls;

	/// <summary>
	/// Holds all collision state for one set of labels: the linked list of LabelCollisionInfo
	/// entries, the quadtree with their boxes, and the annealing counters. Every box inserted here
	/// carries its owning label in Data, which is how a tree hit is mapped back to a label.
	/// </summary>
	internal class LabelCollisionManager
	{
		



		#region Constructor
		/// <summary>
		/// topPriorities must be non-null because its Length is read unconditionally. When
		/// positionOverrides is given, it replaces the preferred placement list outright and
		/// topPriorities does not reorder it. Each override is also used as an index into an
		/// eight-slot array, so its numeric value has to lie between 0 and 7.
		/// </summary>
		public LabelCollisionManager(double width, double height, Rect viewport, IExecutionContext execution, double positionPadding, 
			LabelCollisionManagerCollisionMode mode, LabelCollisionPlacementPositions[] topPriorities, int annealingStepCount, int annealingMilliseconds, 
			bool allowLabelShifting, LabelCollisionPlacementPositions[] positionOverrides)
		{
            // Resolved before any other setup; ResolveRandomnessGenerator reads only the static
            // _rand and TestRandomness, not instance state assigned below.
            _randomnessGenerator = this.ResolveRandomnessGenerator();
			this._hasPositionOverrides = positionOverrides != null;
			this.Viewport = viewport;
			this.Width = width;
			this.Height = height;

			// The tree spans Width by Height. Resize passes the tree's MaxDepth and Capacity back
			// into these two slots when it rebuilds it.
			this.Tree = new QuadTree(this.Width, this.Height, 8, 8);
			this.Mode = mode;
			this.Execution = execution;

			this.AllPositions = new List<LabelCollisionPlacementPositions>();
			this.AllPositions.Add(LabelCollisionPlacementPositions.Top);
			this.AllPositions.Add(LabelCollisionPlacementPositions.TopRight);
			this.AllPositions.Add(LabelCollisionPlacementPositions.BottomRight);
			this.AllPositions.Add(LabelCollisionPlacementPositions.Right);
			this.AllPositions.Add(LabelCollisionPlacementPositions.Bottom);
			this.AllPositions.Add(LabelCollisionPlacementPositions.BottomLeft);
			this.AllPositions.Add(LabelCollisionPlacementPositions.Left);
			this.AllPositions.Add(LabelCollisionPlacementPositions.TopLeft);

			// sort positions in this.AllPositions to be presorted to handle remaining labels when overlapped
			int toPlace = 0;
			// Each priority found in the list is pulled out and reinserted at the next front slot,
			// so the priorities end up first in the given order. Example: priorities Left, Bottom
			// give Left, Bottom, Top, TopRight, BottomRight, Right, BottomLeft, TopLeft. A
			// priority not in the list is skipped and does not use a slot.
			for (int i = 0; i < topPriorities.Length; i++)
			{
				if (this.AllPositions.Contains(topPriorities[i]))
				{
					this.AllPositions.Remove(topPriorities[i]);
					this.AllPositions.Insert(toPlace, topPriorities[i]);
					toPlace++;
				}
			}

			if (positionOverrides != null)
			{
				this.PreferredPlacements = new List<LabelCollisionPlacementPositions>();
				// Every slot is cleared first so that only the overrides read as allowed.
				// GetPlacementIndicesForForceVector filters its candidate positions through this
				// array.
				for (int i = 0; i < _allowedPositions.Length; i++)
				{
					_allowedPositions[i] = false;
				}
				for (int i = 0; i < positionOverrides.Length; i++)
				{
					_allowedPositions[(int)positionOverrides[i]] = true;
					this.PreferredPlacements.Add(positionOverrides[i]);
				}
				_cachedPositionOverrides = positionOverrides;
			}
			else
			{
				// Without overrides, the eight compass positions form the default order, and
				// FindOptimisticPosition tries them front to back.
				this.PreferredPlacements = new List<LabelCollisionPlacementPositions>();
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.Top);
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.TopRight);
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.BottomRight);
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.Right);
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.Bottom);
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.BottomLeft);
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.Left);
				this.PreferredPlacements.Add(LabelCollisionPlacementPositions.TopLeft);

				// Radial modes replace the compass list with the four slice positions, so the
				// priority reordering below then acts on slice positions.
				if (this.IsRadialMode(this.Mode))
				{
					this.PreferredPlacements = new List<LabelCollisionPlacementPositions>();
					this.PreferredPlacements.Add(LabelCollisionPlacementPositions.SliceOuterEnd);
					this.PreferredPlacements.Add(LabelCollisionPlacementPositions.SliceBestFit);
					this.PreferredPlacements.Add(LabelCollisionPlacementPositions.SliceCenter);
					this.PreferredPlacements.Add(LabelCollisionPlacementPositions.SliceInnerEnd);
				}

				// sort positions in this.PreferredPlacements to be presorted to handle remaining labels when overlapped
				int toPlaceIndex = 0;
				for (int i = 0; i < topPriorities.Length; i++)
				{
					if (this.PreferredPlacements.Contains(topPriorities[i]))
					{
						this.PreferredPlacements.Remove(topPriorities[i]);
						this.PreferredPlacements.Insert(toPlaceIndex, topPriorities[i]);
						toPlaceIndex++;
					}
				}
			}

			this.PositionPadding = positionPadding;
			this.AnnealingStepCount = annealingStepCount;
			this.AnnealingMilliseconds = annealingMilliseconds;
            _allowLabelShifting = allowLabelShifting;
		}
        #endregion Constructor

        /// <summary>
        /// Returns the registered TestRandomness source when one is set; otherwise it wraps the
        /// shared static _rand.
        /// </summary>
        private IRandomnessSource ResolveRandomnessSource()
        {
            if (TestRandomness.Instance.TestRandomnessSource != null)
            {
                return TestRandomness.Instance.TestRandomnessSource;
            }
            return new DefaultRandomnessSource(_rand);
        }

        /// <summary>
        /// Every random draw in DoAnnealingStep comes from this one generator, which is requested
        /// under the LabelCollision key.
        /// </summary>
        private IRandomnessGenerator ResolveRandomnessGenerator()
        {
            return this.ResolveRandomnessSource().GetGenerator("LabelCollision");
        }


		#region TryPosition
		/// <summary>
		/// try to position label, returns null if fails
		/// </summary>
		/// <param name="info"></param>
		/// <param name="position"></param>
        public QuadTreeBoundingBox TryPosition(LabelCollisionInfo info, LabelCollisionPlacementPositions position, double offsetX, double offsetY, bool overrideBoundsCheck)
		{
			
			double x = 0d;
			double y = 0d;

			// For compass positions, the label center is placed so that the label box sits
			// PositionPadding beyond the target box on that side, and any offsets push it further
			// out along the same side. Example for Top: target center y 50, TargetHalfHeight 4,
			// LabelHalfHeight 6, padding 2 and offsetY 0 give y = 38. The label then spans 32 to
			// 44 and ends 2 above the target's top at 46. A position not in the switch leaves the
			// center at (0, 0).
			switch (position)
			{
				case LabelCollisionPlacementPositions.Top:
					x = info.TargetX;
					y = info.TargetY - info.TargetHalfHeight - info.LabelHalfHeight - this.PositionPadding - offsetY;
					break;
				case LabelCollisionPlacementPositions.TopLeft:
					x = info.TargetX - info.TargetHalfWidth - info.LabelHalfWidth - this.PositionPadding - offsetX;
					y = info.TargetY - info.TargetHalfHeight - info.LabelHalfHeight - this.PositionPadding - offsetY;
					break;
				case LabelCollisionPlacementPositions.TopRight:
					x = info.TargetX + info.TargetHalfWidth + info.LabelHalfWidth + this.PositionPadding + offsetX;
					y = info.TargetY - info.TargetHalfHeight - info.LabelHalfHeight - this.PositionPadding - offsetY;
					break;
				case LabelCollisionPlacementPositions.Left:
					x = info.TargetX - info.TargetHalfWidth - info.LabelHalfWidth - this.PositionPadding - offsetX;
					y = info.TargetY;
					break;
				case LabelCollisionPlacementPositions.Right:
					x = info.TargetX + info.TargetHalfWidth + info.LabelHalfWidth + this.PositionPadding + offsetX;
					y = info.TargetY;
					break;
				case LabelCollisionPlacementPositions.Bottom:
					x = info.TargetX;
					y = info.TargetY + info.TargetHalfHeight + info.LabelHalfHeight + this.PositionPadding + offsetY;
					break;
				case LabelCollisionPlacementPositions.BottomLeft:
					x = info.TargetX - info.TargetHalfWidth - info.LabelHalfWidth - this.PositionPadding - offsetX;
					y = info.TargetY + info.TargetHalfHeight + info.LabelHalfHeight + this.PositionPadding + offsetY;
					break;
				case LabelCollisionPlacementPositions.BottomRight:
					x = info.TargetX + info.TargetHalfWidth + info.LabelHalfWidth + this.PositionPadding + offsetX;
					y = info.TargetY + info.TargetHalfHeight + info.LabelHalfHeight + this.PositionPadding + offsetY;
					break;
				// Slice positions delegate to the geometry helpers. Those helpers can set
				// ActualPosition and IsHidden on info even when this method ends up returning
				// null.
				case LabelCollisionPlacementPositions.SliceCenter:
					QuadTreeBoundingBox sliceCenterBox = this.TryCenterPosition(info);
					if (sliceCenterBox != null)
					{
						info.ActualPosition = LabelCollisionPlacementPositions.SliceCenter;
						x = sliceCenterBox.CenterX;
						y = sliceCenterBox.CenterY;
					}
					else
					{
						return null;
					}
					break;
				case LabelCollisionPlacementPositions.SliceInnerEnd:
					QuadTreeBoundingBox insideEndBox = this.TryInsideEnd(info);
					if (insideEndBox != null)
					{
						info.ActualPosition = LabelCollisionPlacementPositions.SliceInnerEnd;
						x = insideEndBox.CenterX;
						y = insideEndBox.CenterY;
					}
					else
					{
						return null;
					}
					break;
				case LabelCollisionPlacementPositions.SliceOuterEnd:
					QuadTreeBoundingBox outerEndBox = this.TryOuterEnd(info);
					if (outerEndBox != null)
					{
						info.ActualPosition = LabelCollisionPlacementPositions.SliceOuterEnd;
						x = outerEndBox.CenterX;
						y = outerEndBox.CenterY;
					}
					else
					{
						return null;
					}
					break;
				// Best fit tries the center, then the inner end, then the outer end. Only the
				// center branch sets ActualPosition here; TryInsideEnd and TryOuterEnd set it
				// themselves.
				case LabelCollisionPlacementPositions.SliceBestFit:
					QuadTreeBoundingBox centerBox = this.TryCenterPosition(info);
					if (centerBox != null)
					{
						info.ActualPosition = LabelCollisionPlacementPositions.SliceCenter;
						x = centerBox.CenterX;
						y = centerBox.CenterY;
					}
					else
					{
						QuadTreeBoundingBox sliceInsideEnd = this.TryInsideEnd(info);
						if (sliceInsideEnd != null)
						{
							x = sliceInsideEnd.CenterX;
							y = sliceInsideEnd.CenterY;
						}
						else
						{
							QuadTreeBoundingBox outerEnd = this.TryOuterEnd(info);
							if (outerEnd != null)
							{
								x = outerEnd.CenterX;
								y = outerEnd.CenterY;
							}
							else
							{
								return null;
							}
						}
					}
					break;
			}

			// The returned box is sized from the label's half extents and is not inserted into the
			// tree. Callers insert it once they accept the position.
			QuadTreeBoundingBox result = new QuadTreeBoundingBox();
			result.CenterX = x;
			result.CenterY = y;
			result.HalfWidth = info.LabelHalfWidth;
			result.HalfHeight = info.LabelHalfHeight;
			result.Data = info;

            // With overrideBoundsCheck false, any box leaving the viewport is rejected, which
            // makes callers move on to other positions. MoveTarget passes true, and
            // FindOptimisticPosition passes its allowBoundaryCollision flag, so that such boxes
            // are kept.
            if (this.CollidesWithEdge(result) && !overrideBoundsCheck)
				return null;

			return result;
		}

        /// <summary>
        /// Edges are compared strictly, so a box that only touches a viewport edge still counts as
        /// inside.
        /// </summary>
        internal bool CollidesWithEdge(QuadTreeBoundingBox box)
		{
			double minX = box.CenterX - box.HalfWidth;
			double maxX = box.CenterX + box.HalfWidth;
			double minY = box.CenterY - box.HalfHeight;
			double maxY = box.CenterY + box.HalfHeight;

			if (minX < this.Viewport.Left || maxX > this.Viewport.Right ||
				minY < this.Viewport.Top || maxY > this.Viewport.Bottom)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// Returns how far the box sticks out past the viewport's left edge, or 0. Example:
        /// Viewport.Left 0, CenterX 3 and HalfWidth 5 give minX -2 and a result of 2.
        /// </summary>
        internal double EdgeCollisionAmountLeft(QuadTreeBoundingBox box)
        {
            double minX = box.CenterX - box.HalfWidth;
            double maxX = box.CenterX + box.HalfWidth;
            double minY = box.CenterY - box.HalfHeight;
            double maxY = box.CenterY + box.HalfHeight;

            if (minX < this.Viewport.Left)
            {
                return this.Viewport.Left - minX;
            }

            return 0d;
        }

        /// <summary>
        /// Mirrors the left case: returns the overshoot past Viewport.Right, or 0 when the right
        /// edge is inside.
        /// </summary>
        internal double EdgeCollisionAmountRight(QuadTreeBoundingBox box)
        {
            double minX = box.CenterX - box.HalfWidth;
            double maxX = box.CenterX + box.HalfWidth;
            double minY = box.CenterY - box.HalfHeight;
            double maxY = box.CenterY + box.HalfHeight;

            if (maxX > this.Viewport.Right)
            {
                return maxX - this.Viewport.Right;
            }

            return 0d;
        }
		#endregion TryPosition

		#region Properties
		/// <summary>
		/// The order matters. FindOptimisticPosition and BoundaryCollisionsHavePotentialResolution
		/// try these front to back, while DoAnnealingStep picks among them at random.
		/// </summary>
		public List<LabelCollisionPlacementPositions> PreferredPlacements { get; set; }

		/// <summary>
		/// Raised with the _movedLabels list instance itself, which the next CollisionStep clears.
		/// </summary>
		public event CollisionManagerLabelsMovedEventHandler LabelsMoved;

		/// <summary>
		/// Invoked only from the Wise annealing path, either when the step budget runs out or when
		/// no overlaps remain.
		/// </summary>
		public Action Finished { get; set; }

		/// <summary>
		/// Code here removes a box from the tree before changing its coordinates and reinserts it
		/// afterwards, which keeps the tree's leaves in step with the box bounds.
		/// </summary>
		private QuadTree Tree { get; set; }
		public LabelCollisionManagerCollisionMode Mode { get; private set; }


		private IExecutionContext Execution { get; set; }

		/// <summary>
		/// The eight compass positions with topPriorities moved to the front. This list is built
		/// even when overrides or a radial mode change PreferredPlacements.
		/// </summary>
		public List<LabelCollisionPlacementPositions> AllPositions { get; private set; }

		public double PositionPadding { get; private set; }

		public int AnnealingStepCount { get; private set; }

		public int AnnealingMilliseconds { get; private set; }

		public Rect Viewport { get; private set; }

		public double Width { get; private set; }

		public double Height { get; private set; }

		/// <summary>
		/// When false, ResolveRadialCollisions hides outer-end labels that cross the viewport's
		/// left or right edge instead of leaving them partly outside.
		/// </summary>
		public bool AllowRadialEdgeCollisions { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// The label's list node is stored on the label so that RemoveLabel can unlink it without
		/// searching. Target and extra-geometry boxes are created and inserted only when the label
		/// does not already have them.
		/// </summary>
		public void AddLabel(LabelCollisionInfo label)
		{
			_labelCount++;
			_labels.AddLast(label);
			label.LabelNode = _labels.Last;
			if (label.TargetBox == null)
			{
				label.TargetBox = new QuadTreeBoundingBox();
				label.TargetBox.CenterX = label.TargetX;
				label.TargetBox.CenterY = label.TargetY;
				label.TargetBox.HalfWidth = label.TargetHalfWidth;
				label.TargetBox.HalfHeight = label.TargetHalfHeight;
				label.TargetBox.Data = label;
				this.Tree.Insert(label.TargetBox);
			}
			// The extra geometry is indexed by its bounding box. CheckIntersectCore later refines
			// hits on that box with the geometry's own test.
			if (label.ExtraTargetGeometry != null && label.ExtraTargetGeometryBox == null)
			{
				label.ExtraTargetGeometryBox = QuadTreeBoundingBox.FromRect(label.ExtraTargetGeometry.BoundingBox);
				label.ExtraTargetGeometryBox.Data = label;
				this.Tree.Insert(label.ExtraTargetGeometryBox);
			}
		}

		/// <summary>
		/// Pulls all three of the label's boxes out of the tree and clears them, then unlinks its
		/// node. AddLabel can therefore rebuild the label's boxes from scratch.
		/// </summary>
		public void RemoveLabel(LabelCollisionInfo label)
		{
			if (label.TargetBox != null)
			{
				this.Tree.Remove(label.TargetBox);
				label.TargetBox = null;
			}
			if (label.ExtraTargetGeometryBox != null)
			{
				this.Tree.Remove(label.ExtraTargetGeometryBox);
				label.ExtraTargetGeometryBox = null;
			}

			if (label.ActualLabelBox != null)
			{
				this.Tree.Remove(label.ActualLabelBox);
				label.ActualLabelBox = null;
			}

			if (label.LabelNode != null)
			{
				this._labels.Remove(label.LabelNode);
				label.LabelNode = null;
			}

			_labelCount--;
		}

		/// <summary>
		/// Re-syncs the tree after the label's TargetX and TargetY change. A compass-placed label
		/// keeps its offset from the target. Example: a label at (110, 40) with its target at (100,
		/// 50) has offset (10, -10), so moving the target to (200, 80) puts the label at (210, 70).
		/// Slice-placed labels are rebuilt through TryPosition instead.
		/// </summary>
		public void MoveTarget(LabelCollisionInfo label)
		{
			// Nothing needs to change when the existing target box already sits at the target
			// point.
			if (label.TargetBox != null && label.TargetBox.CenterX == label.TargetX && label.TargetBox.CenterY == label.TargetY)
				return;

			if (label.TargetBox != null)
			{
				this.Tree.Remove(label.TargetBox);
			}
			// The extra-geometry box is always dropped here and then rebuilt from the current
			// geometry bounds below.
			if (label.ExtraTargetGeometryBox != null)
			{
				this.Tree.Remove(label.ExtraTargetGeometryBox);
				label.ExtraTargetGeometryBox = null;
			}

			// NaN marks that no offset is known. It stays NaN when the label had no target box or
			// no placed box, which sends placement down the TryPosition branch.
			double offsetX = double.NaN;
			double offsetY = double.NaN;

			if (label.TargetBox == null)
			{
				label.TargetBox = new QuadTreeBoundingBox();
				label.TargetBox.Data = label;
			}
			else
			{
				// The offset has to be read here, before the target box is moved to the new point
				// below.
				if (label.ActualLabelBox != null)
				{
					offsetX = label.ActualLabelBox.CenterX - label.TargetBox.CenterX;
					offsetY = label.ActualLabelBox.CenterY - label.TargetBox.CenterY;
				}
			}

			label.TargetBox.CenterX = label.TargetX;
			label.TargetBox.CenterY = label.TargetY;
			label.TargetBox.HalfWidth = label.TargetHalfWidth;
			label.TargetBox.HalfHeight = label.TargetHalfHeight;

			this.Tree.Insert(label.TargetBox);
			if (label.ExtraTargetGeometry != null && label.ExtraTargetGeometryBox == null)
			{
				label.ExtraTargetGeometryBox = QuadTreeBoundingBox.FromRect(label.ExtraTargetGeometry.BoundingBox);
				label.ExtraTargetGeometryBox.Data = label;
				this.Tree.Insert(label.ExtraTargetGeometryBox);
			}

			if (label.ActualLabelBox != null)
			{
				this.Tree.Remove(label.ActualLabelBox);

				// Slice positions depend on the slice geometry rather than on a fixed offset from
				// the target, so their offset is discarded and the box is recomputed.
				if (label.ActualPosition == LabelCollisionPlacementPositions.SliceCenter ||
					label.ActualPosition == LabelCollisionPlacementPositions.SliceInnerEnd ||
					label.ActualPosition == LabelCollisionPlacementPositions.SliceOuterEnd)
				{
					offsetX = double.NaN;
				}

				if (!double.IsNaN(offsetX))
				{
					label.ActualLabelBox = new QuadTreeBoundingBox();
					label.ActualLabelBox.CenterX = label.TargetBox.CenterX + offsetX;
					label.ActualLabelBox.CenterY = label.TargetBox.CenterY + offsetY;
					label.ActualLabelBox.Data = label;
					label.ActualLabelBox.HalfWidth = label.LabelHalfWidth;
					label.ActualLabelBox.HalfHeight = label.LabelHalfHeight;

					label.ActualCenterX = label.ActualLabelBox.CenterX;
					label.ActualCenterY = label.ActualLabelBox.CenterY;

					this.Tree.Insert(label.ActualLabelBox);
				}
				else
				{
					// Bounds checks are overridden so that a recomputed box is kept even if it
					// leaves the viewport. A null result here comes from a slice helper, and the
					// label is then hidden.
					label.ActualLabelBox = this.TryPosition(label, label.ActualPosition, 0d, 0d, true);
					if (label.ActualLabelBox != null)
					{
						this.EnsureVisible(label);
						label.ActualCenterX = label.ActualLabelBox.CenterX;
						label.ActualCenterY = label.ActualLabelBox.CenterY;

						this.Tree.Insert(label.ActualLabelBox);
					}
					else
					{
						this.EnsureHidden(label);
					}
				}
			}
		}

		/// <summary>
		/// Moves the placed box to ActualCenterX and ActualCenterY, which the caller sets first;
		/// ActualLabelBox must be non-null. The box size is also refreshed from the label's half
		/// extents.
		/// </summary>
		public void MoveLabel(LabelCollisionInfo label)
		{
			this.Tree.Remove(label.ActualLabelBox);
			label.ActualLabelBox.CenterX = label.ActualCenterX;
			label.ActualLabelBox.CenterY = label.ActualCenterY;
			label.ActualLabelBox.HalfWidth = label.LabelHalfWidth;
			label.ActualLabelBox.HalfHeight = label.LabelHalfHeight;
			this.Tree.Insert(label.ActualLabelBox);
		}

		/// <summary>
		/// Clears every placed box and hidden flag, resets the annealing counters, and then runs
		/// the first step synchronously. Later Wise steps run through Execution.
		/// </summary>
		public void StartCollision()
		{
			_stepCancelled = false;
            
			// reset all states
            LinkedListNode<LabelCollisionInfo> label = this._labels.First;
			while (label != null)
			{
				label.Value.IsHidden = false;
				if (label.Value.ActualLabelBox != null)
				{
					this.Tree.Remove(label.Value.ActualLabelBox);
					label.Value.ActualLabelBox = null;
					if (label.Value.CollidesWith != null)
						label.Value.CollidesWith.Clear();

				}

				label = label.Next;
			}

			

			this._overlappingCount = 0;
			this._currentStep = 0;
			this._initialTemp = 0.4; // you 'cool' the system at the beginning
			this._temp = 0.4;

			// The budget multiplies AnnealingStepCount by AnnealingMilliseconds divided by 150,
			// the same 150 that is passed to ExecuteDelayed. Example: 3000 and 10 give ceil(20 *
			// 10) = 200 total steps.
			this._totalSteps = (int)Math.Ceiling( (AnnealingMilliseconds / 150d) * AnnealingStepCount);

			this.CollisionStep();
		}

		public void ClearMovedLabelsCache()
		{
			_movedLabels.Clear();
		}

		/// <summary>
		/// Only sets a flag that DoCollisionStep reads, so a step that is already running finishes.
		/// StartCollision clears the flag.
		/// </summary>
		public void Cancel()
		{
			_stepCancelled = true;
		}

		[System.Runtime.CompilerServices.WeakAttribute]
		private void DoCollisionStep()
		{
			
			// _stepQueued is cleared first so that the step run here can schedule the next one. A
			// cancelled run stops at this point without scheduling anything.
			_stepQueued = false;
			if (_stepCancelled)
				return;

			CollisionStep();
		}

		/// <summary>
		/// Each call starts a new batch: _movedLabels is emptied, labels that lack a box are
		/// placed, and then the mode decides the rest.
		/// </summary>
		private void CollisionStep()
		{
			this._movedLabels.Clear();

			// place unplaced labels
			this.PlaceUnplaced(false);

            
            
			// do the real step
			if (Mode == LabelCollisionManagerCollisionMode.Wise)
			{
				// Runs AnnealingStepCount single-label moves per batch and cools the system before
				// each one.
				for (int i = 0; i < this.AnnealingStepCount; i++)
				{
					// The temperature falls linearly from _initialTemp to 0 across the budget.
					// Example: with 200 total steps, step 100 gives 0.4 * 100 / 200 = 0.2.
					this._temp = _initialTemp * (this._totalSteps - this._currentStep) / _totalSteps; // cool system down some more
					this.DoAnnealingStep();

					// otherwise end sequence next go around
					this._currentStep++;
					// Once the budget is used up, the run ends here. This return skips the
					// LabelsMoved raise below for the current batch.
					if (this._currentStep > this._totalSteps)
					{
						if (this.Finished != null)
							this.Finished();
						return;
					}
				}

				if (this.LabelsMoved != null)
				{
					foreach (LabelCollisionInfo info in this._movedLabels)
					{
					}
					this.LabelsMoved(this._movedLabels);
				}

                
                
				// Another batch is queued through ExecuteDelayed with a delay of 150, but only
				// while overlaps remain. _stepQueued stops a second pending step from being added.
				if (this._overlappingCount > 0)
				{
					if (!_stepQueued)
					{
						_stepQueued = true;
						
						this.Execution.ExecuteDelayed(new ExecutionContextExecuteCallback(DoCollisionStep), 150);
					}
				}
				else
				{
					if (this.Finished != null)
						this.Finished();
					return;
				}
				
			}
			else // do center of mass one pass
			{
				// Center-of-mass mode strips every placed label and re-places all of them by force
				// vector in one pass. The other non-Wise modes rely on the single PlaceUnplaced
				// call above. Neither path calls Finished.
				if (this.Mode == LabelCollisionManagerCollisionMode.GreedyCenterOfMass)
				{
					LinkedListNode<LabelCollisionInfo> label = this._labels.First;
					this.Tree.UpdateCenterOfMass();
					while (label != null)
					{
						LabelCollisionInfo value = label.Value;
						if (value.ActualLabelBox != null)
						{
							this.Tree.Remove(value.ActualLabelBox);
							value.ActualLabelBox = null;
							value.Colliding = false;
							value.CollidesWith = null;
						}

						label = label.Next;
					}

					this._overlappingCount = 0;

					this.PlaceUnplaced(true);
				}

				if (this.LabelsMoved != null)
				{
					this.LabelsMoved(this._movedLabels);
				}
			}
		}

		/// <summary>
		/// Performs one annealing move: it picks one label by random index, tries a different
		/// preferred position for it, and keeps or reverts the move by the Metropolis rule. Every
		/// path inside the chosen label's branch ends in break, so at most one label moves per
		/// call.
		/// </summary>
		private void DoAnnealingStep()
		{
            // Math.Round maps a uniform draw onto 0..n-1. Index 0 and index n-1 get half-width
            // intervals, so they come up about half as often as the inner indices. Example: 5
            // labels and a draw of 0.6 give Round(2.4) = 2.
            int nextLabel = (int)Math.Round((this._labelCount - 1) * this._randomnessGenerator.NextDouble());
			int count = 0;
            LinkedListNode<LabelCollisionInfo> label = this._labels.First;
			// The baseline score is the current count of colliding labels. With overlap amounts
			// off, GetScore called with null changes nothing.
			double score = this.GetScore(null);

			int shuffleCount = 30;
			int maxShuffleCount = 60;

			while (label != null)
			{
				LabelCollisionInfo info = label.Value;
				double offsetX = 0d;
				double offsetY = 0d;

				if (_allowLabelShifting)
				{
					// Offsets range up to a full label width and height. TryPosition applies them
					// away from the target on the chosen side, so shifting only moves labels
					// further out.
					offsetX = this._randomnessGenerator.NextDouble() * info.LabelHalfWidth * 2;
					offsetY = this._randomnessGenerator.NextDouble() * info.LabelHalfHeight * 2;
				}
				

				// count advances only for labels that are skipped, so it equals the list index
				// until the chosen label is reached.
				if (count == nextLabel)
				{
					// find next position idx
                    int nextPos = (int)Math.Round((this.PreferredPlacements.Count - 1) * this._randomnessGenerator.NextDouble());
					// Redraws until the position differs from the current one. With a single
					// preferred placement the loop is skipped, since it could not end.
					while (this.PreferredPlacements.Count > 1 && this.PreferredPlacements[nextPos] == info.ActualPosition)
					{
                        nextPos = (int)Math.Round((this.PreferredPlacements.Count - 1) * this._randomnessGenerator.NextDouble());
					}

					// get the new position
                    
					QuadTreeBoundingBox oldBox = info.ActualLabelBox;
					// TryPosition is called with bounds checking on, so it returns null for any
					// box that leaves the viewport.
					QuadTreeBoundingBox box = this.TryPosition(info, this.PreferredPlacements[nextPos], offsetX, offsetY, false);
                    
					// if it is null, keep trying to find a placement
					int loopCount = 0;
					while (box == null)
					{
						// After 30 failed draws the random offsets are dropped, and after 60 the
						// search gives up with box still null.
						if (loopCount >= shuffleCount)
						{
							offsetX = 0d;
							offsetY = 0d;
						}
						if (loopCount >= maxShuffleCount)
						{
							break;
						}

                        nextPos = (int)Math.Round((this.PreferredPlacements.Count - 1) * this._randomnessGenerator.NextDouble());
						box = this.TryPosition(info, this.PreferredPlacements[nextPos], offsetX, offsetY, false);
						loopCount++;
					}

					// The new box, or null, is recorded before the tree is updated. A null here
					// leaves the label unplaced, and PlaceUnplaced handles it in the next batch.
					info.ActualLabelBox = box;

					

					if (oldBox != null)
					{
						this.Tree.Remove(oldBox);
					}
					if (box != null)
					{
						this.Tree.Insert(box);
						double newScore = this.GetScore(info);


						// if it is better, keep it
						bool keep = score > newScore;
						if (keep == false)
						{
							double p = Math.Exp(-(newScore - score) / this._temp);
                            if (this._randomnessGenerator.NextDouble() < p)
								keep = true;
						}

						// A rejected move restores the old box, and GetScore then runs again so
						// that the CollidesWith lists and _overlappingCount match the restored
						// position. When there was no old box, a rejected move is kept anyway.
						if (keep == false && oldBox != null)
						{
							this.Tree.Remove(box);
							// put back the old position
							this.Tree.Insert(oldBox);
							info.ActualLabelBox = oldBox;
							if (this._useOverlapAmount)
								break;
							this.GetScore(info);
							
							break;
						}
						else
						{
							// ActualPosition is updated only when a move is accepted, so rejected
							// moves leave the label's recorded position untouched.
							info.ActualPosition = this.PreferredPlacements[nextPos];
							info.ActualCenterX = info.ActualLabelBox.CenterX;
							info.ActualCenterY = info.ActualLabelBox.CenterY;
							this._movedLabels.Add(info);
							
							break;
						}
					}
					else
					{
						// No valid box was found and the old box is already out of the tree. The
						// label is left unplaced and marked non-colliding, for the next batch's
						// PlaceUnplaced to handle.
						if (this._useOverlapAmount == false)
						{
							this.GetScore(info);
						}

						info.Colliding = false;
						this._movedLabels.Add(info);
						break;
					}
				}
				else
				{
					count++;
				}

				label = label.Next;
			}
		}

		private bool CheckIntersect(QuadTreeBoundingBox targetBox, QuadTreeBoundingBox checkBox)
		{
			return this.CheckIntersectCore(targetBox, checkBox);
		}

		/// <summary>
		/// Boxes that overlap as rectangles count as colliding except where extra geometry decides
		/// otherwise. A hit involving an extra-geometry box is refined with CollidesWithInternal on
		/// the other box's rectangle. In radial modes, a non-geometry box of a label that has
		/// geometry never collides with any extra-geometry box.
		/// </summary>
		private bool CheckIntersectCore(QuadTreeBoundingBox targetBox, QuadTreeBoundingBox checkBox)
		{
			bool result = false;
			if (targetBox.Intersect(checkBox))
			{
				if (targetBox.Data != null)
				{
					LabelCollisionInfo targetInfo = (LabelCollisionInfo)targetBox.Data;
					CollisionGeometry geom;
					// The owner of targetBox has no geometry. Plain rectangle overlap decides,
					// unless the other box is some label's extra-geometry box; in that case the
					// geometry tests the rectangle exactly.
					if (targetInfo.ExtraTargetGeometry == null)
					{
						if (checkBox.Data != null)
						{
							LabelCollisionInfo checkInfo = (LabelCollisionInfo)checkBox.Data;
							return checkInfo.ExtraTargetGeometryBox != checkBox || checkInfo.ExtraTargetGeometry.CollidesWithInternal(targetBox.ToRect());
						}
						else
						{
							return true;
						}


					}
					else
					{

						
						geom = targetInfo.ExtraTargetGeometry;
						// targetBox is its owner's geometry box, so the geometry itself tests the
						// other box's rectangle.
						if (targetInfo.ExtraTargetGeometryBox == targetBox)
						{
							result = geom.CollidesWithInternal(checkBox.ToRect());
						}
						else
						{
							if (checkBox.Data != null)
							{
								LabelCollisionInfo checkInfo = (LabelCollisionInfo)checkBox.Data;
								if (checkInfo.ExtraTargetGeometryBox == checkBox)
								{
									if (this.IsRadialMode(this.Mode))
									{
										return false;
									}
									result = checkInfo.ExtraTargetGeometry.CollidesWithInternal(targetBox.ToRect());
								}
								else
								{
									result = true;
								}
							}
							else
							{
								result = true;
							}
						}

						
						
					}
					
				}
				else
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Scores the current layout for annealing. With overlap amounts on, it sums intersection
		/// areas over all placed labels. Otherwise, given a label, it recomputes which labels
		/// collide with that label's placed box and target box, rewrites both sides of the
		/// CollidesWith links, and returns _overlappingCount. Called with null, it returns the
		/// count unchanged.
		/// </summary>
		private double GetScore(LabelCollisionInfo label)
		{
			if (this._useOverlapAmount)
			{
				double overlapTotal = 0d;

				LinkedListNode<LabelCollisionInfo> next = this._labels.First;
				while (next != null)
				{
					LabelCollisionInfo info = next.Value;
					bool oldColliding = info.Colliding;

					info.Colliding = false;
					if (info.ActualLabelBox != null)
					{
						List<QuadTreeNode> nodes = this.Tree.FindLeaves(info.ActualLabelBox);
						for (int j = 0; j < nodes.Count; j++)
						{
							LinkedListNode<QuadTreeBoundingBox> potentialCol = nodes[j].Points.First;
							while (potentialCol != null)
							{
								QuadTreeBoundingBox colBox = potentialCol.Value;
								if (this.ShouldSkipCollision(colBox, info))
								{
									potentialCol = potentialCol.Next;
									continue;
								}

								if (this.CheckIntersect(info.ActualLabelBox, colBox))
								{
									info.Colliding = true;
									overlapTotal += info.ActualLabelBox.InsersectionArea(colBox);
								}

								potentialCol = potentialCol.Next;
							}
						}
						if (info.Colliding != oldColliding)
						{
							this._movedLabels.Add(info);
						}
					}

					next = next.Next;
				}

				return overlapTotal;

			}

			if (label != null)
			{
                HashSet<LabelCollisionInfo> previouslyCollidesWith = new HashSet<LabelCollisionInfo>();
                HashSet<LabelCollisionInfo> previouslyCollidesWithClone = new HashSet<LabelCollisionInfo>();
                HashSet<LabelCollisionInfo> currColliding = new HashSet<LabelCollisionInfo>();
				List<LabelCollisionInfo> anyCollidesWith = new List<LabelCollisionInfo>();

				if (label.CollidesWith != null)
				{
					for (int j = 0; j < label.CollidesWith.Count; j++)
					{
						previouslyCollidesWith.Add(label.CollidesWith[j]);
                        previouslyCollidesWithClone.Add(label.CollidesWith[j]);
					}
					
				}

				bool oldColliding = label.Colliding;

				label.Colliding = false;
				// Nothing is recomputed for a label that has no placed box, so its previous links
				// stay as they were.
				if (label.ActualLabelBox != null)
				{
					List<QuadTreeNode> leaves = this.Tree.FindLeaves(label.ActualLabelBox);
					for (int i = 0; i < leaves.Count; i++)
					{
						LinkedListNode<QuadTreeBoundingBox> potentialCol = leaves[i].Points.First;
						while (potentialCol != null)
						{
							QuadTreeBoundingBox colBox = potentialCol.Value;
							if (this.ShouldSkipCollision(colBox, label))
							{
								potentialCol = potentialCol.Next;
								continue;
							}
							if (this.CheckIntersect(label.ActualLabelBox, colBox))
							{
								// currColliding removes duplicate owners, since one label can be
								// hit through several of its boxes.
								if (currColliding.Contains((LabelCollisionInfo)colBox.Data) == false)
								{
									label.Colliding = true;

									currColliding.Add((LabelCollisionInfo)colBox.Data);
									anyCollidesWith.Add((LabelCollisionInfo)colBox.Data);
								}
							}

							potentialCol = potentialCol.Next;
						}
					}


					// The target box is checked as well, so a label whose target is covered by
					// another label's box also counts as colliding.
					leaves = this.Tree.FindLeaves(label.TargetBox);
					for (int i = 0; i < leaves.Count; i++)
					{
						LinkedListNode<QuadTreeBoundingBox> potentialCol = leaves[i].Points.First;
						while (potentialCol != null)
						{
							QuadTreeBoundingBox colBox = potentialCol.Value;
							if (this.ShouldSkipCollision(colBox, label))
							{
								potentialCol = potentialCol.Next;
								continue;
							}

							// Skips pairing this label's target box with its own extra-geometry
							// box.
							if (this.BothTargets(label.TargetBox, colBox))
							{
								potentialCol = potentialCol.Next;
								continue;
							}
							if (this.CheckIntersect(label.TargetBox, colBox))
							{
								if (currColliding.Contains((LabelCollisionInfo)colBox.Data) == false)
								{
									label.Colliding = true;
									currColliding.Add((LabelCollisionInfo)colBox.Data);
									anyCollidesWith.Add((LabelCollisionInfo)colBox.Data);

								}
							}



							potentialCol = potentialCol.Next;
						}
					}

					if (label.Colliding != oldColliding)
					{
						this._movedLabels.Add(label);

					}

					// Links that no longer hold are removed on both sides. The count drops when a
					// partner's list empties after losing this label, and again when this label's
					// last previous partner goes.
					if (label.CollidesWith != null)
					{
						for (int i = label.CollidesWith.Count - 1; i >= 0; i--)
						{
							if (!currColliding.Contains(label.CollidesWith[i]))
							{
								LabelCollisionInfo newCol = label.CollidesWith[i];
								bool waz = false;
								if (newCol != label)
									waz = newCol.CollidesWith.Remove(label);
								label.CollidesWith.RemoveAt(i);

								if (newCol.CollidesWith.Count == 0 & waz == true) this._overlappingCount--;

								bool bunno = previouslyCollidesWith.Remove(newCol);
								if (previouslyCollidesWith.Count == 0 && bunno == true) this._overlappingCount--;
								

							}
						}
					}

					// New partners are linked in both directions. The count rises when this label
					// gains its first partner and when a partner goes from no links to one.
					for (int i = 0; i < anyCollidesWith.Count; i++)
					{
						LabelCollisionInfo info = anyCollidesWith[i];

						if (!previouslyCollidesWith.Contains(info))
						{
							if (label.CollidesWith == null)
							{
								label.CollidesWith = new List<LabelCollisionInfo>();
							}
							
							label.CollidesWith.Add(info);
							if (previouslyCollidesWith.Count == 0) this._overlappingCount++;
							
							previouslyCollidesWith.Add(info);

							// A label can hit itself through its own extra-geometry box, which
							// ShouldSkipCollision keeps. This guard stops the label from being
							// added to its own list a second time.
							if (info != label)
							{
								if (info.CollidesWith == null)
								{
									info.CollidesWith = new List<LabelCollisionInfo>();
								}

								if (info.CollidesWith.Count == 0) this._overlappingCount++;
								
								info.CollidesWith.Add(label);
							}
						}


					}

				}
			}

			return this._overlappingCount;
		}

		/// <summary>
		/// True only when targetBox is the target or geometry box of a label and testBox is the
		/// target or geometry box of that same label. This is used to ignore a label's target
		/// overlapping its own geometry; boxes that belong to different labels never match.
		/// </summary>
		private bool BothTargets(QuadTreeBoundingBox targetBox, QuadTreeBoundingBox testBox)
		{
			if (
					(targetBox.Data != null && ((LabelCollisionInfo)targetBox.Data).TargetBox == targetBox) ||
					(targetBox.Data != null && ((LabelCollisionInfo)targetBox.Data).ExtraTargetGeometryBox == targetBox)
				)
			{

				if (
					(targetBox.Data != null && ((LabelCollisionInfo)targetBox.Data).TargetBox == testBox) ||
					(targetBox.Data != null && ((LabelCollisionInfo)targetBox.Data).ExtraTargetGeometryBox == testBox)
					)
				{
					return true;
				}
			}

			return false;
		}

		public int CollisionsCount
		{
			get
			{
				return this._overlappingCount;
			}
		}

		public string CollisionChannel { get; internal set; }

		public object Owner { get; internal set; }

		/// <summary>
		/// Both spans are written by GetCurrentCollisionCount and read by CollisionsAreHyperDense;
		/// they start at 0.
		/// </summary>
		private double CollisionSpanX
		{
			get;
			set;
		}
		private double CollisionSpanY
		{
			get;
			set;
		}

		/// <summary>
		/// Rebuilds the tree at the new size with the old depth and capacity, and reinserts every
		/// label's boxes; each label must have a TargetBox at this point. Labels are not re-placed,
		/// so boxes outside the new viewport stay where they were.
		/// </summary>
		public void Resize(double width, double height, Rect viewport)
		{
			this.Viewport = viewport;
			QuadTree tree = new QuadTree(width, height, this.Tree.MaxDepth, this.Tree.Capacity);
			LinkedListNode<LabelCollisionInfo> label = this._labels.First;
			while (label != null)
			{
				tree.Insert(label.Value.TargetBox);
				if (label.Value.ExtraTargetGeometryBox != null)
				{
					tree.Insert(label.Value.ExtraTargetGeometryBox);
				}
				if (label.Value.ActualLabelBox != null)
				{
					tree.Insert(label.Value.ActualLabelBox);
				}
				label = label.Next;
			}

			this.Tree = tree;
			this.Width = width;
			this.Height = height;
		}

		/// <summary>
		/// Determines whether any placed label collides with the viewport boundary
		/// </summary>
		public bool HasBoundaryCollisions()
		{
			// Returns at the first placed label that crosses the viewport edge. It also resets
			// Colliding on each label it visits, so labels after that first hit keep their flag.
			LinkedListNode<LabelCollisionInfo> label = this._labels.First;

			while (label != null)
			{
				label.Value.Colliding = false;
				if (label.Value.ActualLabelBox != null && CollidesWithEdge(label.Value.ActualLabelBox))
				{
					return true;
				}
				label = label.Next;
			}

			return false;
		}

		/// <summary>
		/// True as soon as some edge-colliding label has any preferred position whose box fits
		/// inside the viewport; collisions with other labels are not checked. For slice positions,
		/// TryPosition can change IsHidden and ActualPosition while it probes.
		/// </summary>
		public bool BoundaryCollisionsHavePotentialResolution()
		{
			LinkedListNode<LabelCollisionInfo> label = this._labels.First;
			List<LabelCollisionPlacementPositions> positions = this.PreferredPlacements;
			while (label != null)
			{
				if (label.Value.ActualLabelBox != null && this.CollidesWithEdge(label.Value.ActualLabelBox))
				{
					LabelCollisionInfo info = label.Value;
					
					for (int i = 0; i < positions.Count; i++)
					{
						QuadTreeBoundingBox box = this.TryPosition(info, positions[i], 0d, 0d, false);
						if (box != null)
						{
							return true;
						}
					}
				}
				label = label.Next;
			}

			return false;
		}

		/// <summary>
		/// Recounts collisions from scratch. It clears every Colliding flag, marks both owners of
		/// each intersecting pair found from a label's target box and placed box, and then counts
		/// the flagged labels. It returns -1 as soon as it reaches a label without a placed box,
		/// which leaves the flags partly set.
		/// </summary>
		public int GetCurrentCollisionCount()
		{
			LinkedListNode<LabelCollisionInfo> label = this._labels.First;
			while (label != null)
			{
				label.Value.Colliding = false;
				label = label.Next;
			}

			label = this._labels.First;
			while (label != null)
			{
				QuadTreeBoundingBox actualLabelBox = label.Value.ActualLabelBox;
				QuadTreeBoundingBox targetBox = label.Value.TargetBox;
				// The target pass skips the label's own target-to-geometry pairing with
				// BothTargets. It filters the label's own boxes with ShouldSkipCollision only
				// after the intersect test.
				List<QuadTreeNode> leaves = this.Tree.FindLeaves(targetBox);
				for (int j = 0; j < leaves.Count; j++)
				{
					LinkedListNode<QuadTreeBoundingBox> potentialCol = leaves[j].Points.First;
					while (potentialCol != null)
					{
						QuadTreeBoundingBox colBox = potentialCol.Value;
						if (this.BothTargets(targetBox, colBox))
						{
							potentialCol = potentialCol.Next;
							continue;
						}

						if (this.CheckIntersect(targetBox, colBox))
						{
							LabelCollisionInfo info = (LabelCollisionInfo)potentialCol.Value.Data;

							if (!this.ShouldSkipCollision(potentialCol.Value, label.Value))
							{
								info.Colliding = true;
								label.Value.Colliding = true;
							}
						}

						potentialCol = potentialCol.Next;
					}
				}

				if (actualLabelBox == null)
				{
					return -1;
				}


				// The placed-box pass has no BothTargets filter; ShouldSkipCollision alone drops
				// the label's own non-geometry boxes.
				leaves = this.Tree.FindLeaves(actualLabelBox);
				for (int j = 0; j < leaves.Count; j++)
				{
					LinkedListNode<QuadTreeBoundingBox> potentialCol = leaves[j].Points.First;
					while (potentialCol != null)
					{
						QuadTreeBoundingBox colBox = potentialCol.Value;

						if (this.CheckIntersect(actualLabelBox, colBox))
						{
							LabelCollisionInfo info = (LabelCollisionInfo)potentialCol.Value.Data;

							if (!this.ShouldSkipCollision(potentialCol.Value, label.Value))
							{
								info.Colliding = true;
								label.Value.Colliding = true;
							}
						}

						potentialCol = potentialCol.Next;
					}
				}


				label = label.Next;
			}

			// minx and maxx start at opposite extremes. With no colliding label, maxx - minx
			// overflows to negative infinity, so both spans become infinite and
			// CollisionsAreHyperDense returns false.
			int count = 0;
			double minx = double.MaxValue;
			double maxx = double.MinValue;
			double miny = double.MaxValue;
			double maxy = double.MinValue;
			label = this._labels.First;
			while (label != null)
			{
				if (label.Value.Colliding)
				{
					count++;

					if (!double.IsNaN(label.Value.TargetX) && !double.IsNaN(label.Value.TargetY))
					{
						minx = Math.Min(minx, label.Value.TargetX);
						maxx = Math.Max(maxx, label.Value.TargetX);
						miny = Math.Min(miny, label.Value.TargetY);
						maxy = Math.Max(maxy, label.Value.TargetY);
					}

				}

				label = label.Next;
			}

			this.CollisionSpanX = Math.Abs(maxx - minx);
			this.CollisionSpanY = Math.Abs(maxy - miny);

			return count;
		}

		/// <summary>
		/// Handles non-radial placement. With byCenterOfMass false, only labels lacking a box are
		/// placed. With true, every label is placed, first by force vector, then by preferred
		/// order, and finally with boundary collisions allowed. Radial modes hand off to
		/// PlaceUnplacedRadial whatever the flag is.
		/// </summary>
		private void PlaceUnplaced(bool byCenterOfMass)
		{
            LinkedListNode<LabelCollisionInfo> label = this._labels.First;
			if (this.IsRadialMode(this.Mode))
			{
				this.PlaceUnplacedRadial();
				return;
			}

			while (label != null)
			{
				LabelCollisionInfo info = label.Value;
				if (info.ActualLabelBox == null || byCenterOfMass == true)
				{
					bool positioned = false;
					if (byCenterOfMass)
					{
						// The three candidates face along the local force vector. With overrides,
						// they are cut down to the allowed ones; null means none are allowed, and
						// the label then goes straight to FindOptimisticPosition.
						QuadTreeForceVector vect = this.Tree.GetForceVectorForPoint(info.TargetX, info.TargetY, 1.5d);
						LabelCollisionPlacementPositions[] positions = this.GetPlacementIndicesForForceVector(vect);
						if (positions != null)
						{
							for (int i = 0; i < positions.Length; i++)
							{
								LabelCollisionPlacementPositions pos = positions[i];

								QuadTreeBoundingBox box = this.TryPosition(info, pos, 0d, 0d, false);
								if (box != null)
								{
									// look for collision
									List<QuadTreeNode> leaves = this.Tree.FindLeaves(box);
									// A candidate is accepted only if it intersects no box in the
									// leaves it touches. This check has no owner filter, so the
									// label's own target box also counts.
									positioned = true;
									for (int j = 0; j < leaves.Count; j++)
									{
										LinkedListNode<QuadTreeBoundingBox> potentialCol = leaves[j].Points.First;
										while (potentialCol != null)
										{
											QuadTreeBoundingBox colBox = potentialCol.Value;

											if (this.CheckIntersect(box, colBox))
											{
												positioned = false;
												break;
											}

											potentialCol = potentialCol.Next;
										}
									}

									if (positioned == true)
									{
										info.ActualLabelBox = box;
										info.ActualPosition = pos;
										info.ActualCenterX = info.ActualLabelBox.CenterX;
										info.ActualCenterY = info.ActualLabelBox.CenterY;
										this.Tree.Insert(info.ActualLabelBox);
										this._movedLabels.Add(info);
										break;
									}
								}
							}
						}

					}


					// FindOptimisticPosition returns true only for a collision-free spot, but it
					// can still place an overlapping box. The boundary-tolerant retry below
					// therefore runs only when no box was set at all.
					if (positioned == false)
					{
						positioned = this.FindOptimisticPosition(info, false);
					}

					if (positioned == false && info.ActualLabelBox == null)
					{
						this.FindOptimisticPosition(info, true);
					}
				}

				label = label.Next;
			}
		}

		/// <summary>
		/// Places labels radially according to the mode. Labels without pie-slice geometry are
		/// hidden. Center and best-fit modes try the slice center, and inside-end and best-fit
		/// modes try the inner end. Anything left, including every label in RadialOutsideEnd and
		/// RadialInsideStart, goes to the outer end. Outer-end labels are then split by side,
		/// sorted by slice y and spread out.
		/// </summary>
		private void PlaceUnplacedRadial()
		{
			LinkedListNode<LabelCollisionInfo> label = this._labels.First;
			List<LabelCollisionInfo> rightLabels = new List<LabelCollisionInfo>();
			List<LabelCollisionInfo> leftLabels = new List<LabelCollisionInfo>();
            List<LabelCollisionInfo> withinSliceLabels = new List<LabelCollisionInfo>();
            List<LabelCollisionInfo> withinSliceInsideLabel = new List<LabelCollisionInfo>();
			LabelCollisionManagerCollisionMode mode = this.Mode;

			while (label != null)
			{

				LabelCollisionInfo info = label.Value;
                
				CollisionGeometry geom = info.ExtraTargetGeometry;

				if (info.ExtraTargetGeometry == null || geom.Type != CollisionGeometryType.PieSlice)
				{
					info.IsHidden = true;
					this._movedLabels.Add(info);

					label = label.Next;
					continue;
				}
				PieSliceCollisionGeometry slice = (PieSliceCollisionGeometry)geom;
				Point symOrigin = this.GetSliceOrigin(slice);
				double width = info.LabelHalfWidth * 2;
				double height = info.LabelHalfHeight * 2;

				double centerAngle = (slice.StartAngle + slice.EndAngle) / 2d;
				centerAngle = MathUtil.Degrees(centerAngle);

				Rect labelBounds = Rect.Empty;

				if (mode == LabelCollisionManagerCollisionMode.RadialBestFit ||
					mode == LabelCollisionManagerCollisionMode.RadialCenter)
				{
					// try to put it in the center
					QuadTreeBoundingBox box = this.TryCenterPosition(info);
					
					if (box != null)
					{
						
						// A colliding center spot hides the label only in RadialCenter mode; in
						// best-fit mode the label falls through to the next option.
						if (this.CheckCollision(box, info))
						{
							if (mode == LabelCollisionManagerCollisionMode.RadialCenter)
							{
								// hide it
								this.EnsureHidden(info);
								label = label.Next;
								continue;
							}
						}
						else
						{
							info.ActualPosition = LabelCollisionPlacementPositions.SliceCenter;
							this.UpdateLabelBox(info, box);
                            withinSliceInsideLabel.Add(info);
							this._movedLabels.Add(info);
							// The box is inserted after UpdateLabelBox, so the collision scan
							// there does not find the label's own new box.
							this.Tree.Insert(box);

							label = label.Next;
							continue;
						}
					}

                    // A label hidden by TryCenterPosition stops here instead of trying later
                    // spots.
                    if (info.IsHidden)
                    {
                        label = label.Next;
						continue;
                    }
				}

				// The inner end follows the same pattern: a collision hides the label only in
				// RadialInsideEnd mode.
				if (mode == LabelCollisionManagerCollisionMode.RadialInsideEnd ||
					mode == LabelCollisionManagerCollisionMode.RadialBestFit)
				{
					// try to put it inside end
					QuadTreeBoundingBox box = this.TryInsideEnd(info);
					if (box != null)
					{

						if (this.CheckCollision(box, info))
						{
							if (mode == LabelCollisionManagerCollisionMode.RadialInsideEnd)
							{
								// hide it
								this.EnsureHidden(info);
								label = label.Next;
								continue;
							}
						}
						else
						{
							info.ActualPosition = LabelCollisionPlacementPositions.SliceInnerEnd;
                            withinSliceLabels.Add(info);
							this.UpdateLabelBox(info, box);
							this._movedLabels.Add(info);


							this.Tree.Insert(box);
							
							label = label.Next;
							continue;
						}
					}

                    if (info.IsHidden)
                    {
                        label = label.Next;
						continue;
                    }
				}

				// The outer end is placed without a collision check; overlaps among these labels
				// are handled afterwards by ResolveRadialCollisions.
				QuadTreeBoundingBox centerBox = this.TryOuterEnd(info);

				if (centerBox != null)
				{
					info.ActualPosition = LabelCollisionPlacementPositions.SliceOuterEnd;
					this.UpdateLabelBox(info, centerBox);
					this._movedLabels.Add(info);

					this.Tree.Insert(info.ActualLabelBox);

					// Labels are split by whether their box center lies left or right of the pie
					// origin, so each side is stacked independently.
					if (info.ActualLabelBox.CenterX < symOrigin.X)
					{
						leftLabels.Add(info);
					}
					else
					{
						rightLabels.Add(info);
					}
				}
				else
				{
					//hide it
					this.EnsureHidden(info);
				}

				label = label.Next;
			}

			this.SortLabels(rightLabels);
			this.ResolveRadialCollisions(rightLabels);

			this.SortLabels(leftLabels);
			this.ResolveRadialCollisions(leftLabels);
		}

		/// <summary>
		/// Links the label to whatever its new box and its target box now hit, then makes outerBox
		/// its placed box. It does not insert outerBox into the tree; callers do that afterwards. A
		/// missing target box is created and inserted first.
		/// </summary>
		private void UpdateLabelBox(LabelCollisionInfo label, QuadTreeBoundingBox outerBox)
		{
			List<LabelCollisionInfo> actualCollidesWith = new List<LabelCollisionInfo>();
            HashSet<LabelCollisionInfo> actualColliding = new HashSet<LabelCollisionInfo>();

			if (!_useOverlapAmount)
				actualCollidesWith = new List<LabelCollisionInfo>();

			this.CollectCollisions(label, outerBox, actualCollidesWith, actualColliding);
			QuadTreeBoundingBox targetBox = label.TargetBox;
			
			if (targetBox == null)
			{
				targetBox = new QuadTreeBoundingBox();
				targetBox.Data = label;
				targetBox.CenterX = label.TargetX;
				targetBox.CenterY = label.TargetY;
				targetBox.HalfWidth = label.TargetHalfWidth;
				targetBox.HalfHeight = label.TargetHalfHeight;
				this.Tree.Insert(targetBox);
				label.TargetBox = targetBox;
			}
			
			this.CollectCollisions(label, targetBox, actualCollidesWith, actualColliding);
			
			UpdateCollisions(label, actualCollidesWith);
			
			label.ActualLabelBox = outerBox;
			label.ActualCenterX = label.ActualLabelBox.CenterX;
			label.ActualCenterY = label.ActualLabelBox.CenterY;
			
		}

		/// <summary>
		/// CheckCollision acts as a filtered gate. Once it reports a hit, the gathering pass uses
		/// plain CheckIntersect, so the owners of every intersecting box in those leaves are
		/// collected, the label's own boxes included. Nothing is gathered when overlap amounts are
		/// on.
		/// </summary>
		private void CollectCollisions(LabelCollisionInfo info, QuadTreeBoundingBox box, List<LabelCollisionInfo> currCollidesWith, HashSet<LabelCollisionInfo> currColliding)
		{
			if (this.CheckCollision(box, info))
			{
				List<QuadTreeNode> leaves = this.Tree.FindLeaves(box);
				for (int i = 0; i < leaves.Count; i++)
				{
					LinkedListNode<QuadTreeBoundingBox> potentialCol = leaves[i].Points.First;
					while (potentialCol != null)
					{
						QuadTreeBoundingBox colBox = potentialCol.Value;

						if (this.CheckIntersect(box, colBox))
						{
							if (!this._useOverlapAmount && currColliding.Contains((LabelCollisionInfo)colBox.Data) == false)
							{
								currCollidesWith.Add((LabelCollisionInfo)colBox.Data);
								currColliding.Add((LabelCollisionInfo)colBox.Data);
							}
						}

						potentialCol = potentialCol.Next;
					}
				}
			}
		}

		/// <summary>
		/// Places the label just outside the slice's outer edge on its mid-angle, and returns a box
		/// whenever the label has slice geometry. As side effects, the label is marked
		/// SliceOuterEnd and made visible.
		/// </summary>
		private QuadTreeBoundingBox TryOuterEnd(LabelCollisionInfo label)
		{
			PieSliceCollisionGeometry geom = ((PieSliceCollisionGeometry)label.ExtraTargetGeometry);
			if (geom == null)
				return null;

			Point symOrigin = this.GetSliceOrigin(geom);
			double width = label.LabelHalfWidth + label.LabelHalfWidth;
			double height = label.LabelHalfHeight + label.LabelHalfHeight;

			// go to outer end of the slice
			label.ActualPosition = LabelCollisionPlacementPositions.SliceOuterEnd;
			double angle = (geom.StartAngle + geom.EndAngle) / 2d;
			angle = MathUtil.Degrees(angle);
			// The anchor point sits PositionPadding beyond the outer radius along the mid-angle.
			Point pointInSlice = GeometryUtil.FindRadialPoint(symOrigin, angle, geom.Radius + this.PositionPadding);

			this.EnsureVisible(label);

			double offset = FindLabelOffset(symOrigin, geom.Radius, geom, label);

			Point radialPoint = GeometryUtil.FindRadialPoint(symOrigin, angle, offset);
			Rect labelBounds = new Rect(radialPoint.X - width / 2, radialPoint.Y - height / 2, width, height);

			angle = GeometryUtil.SimplifyAngle(angle);
			// The quadrant of the mid-angle chooses which corner of the label rests on the anchor.
			// Example: anchor (300, 200), width 40, height 10 and angle 120 give Rect(260, 200,
			// 40, 10), which extends left of and below the anchor.
			if (angle < 90 && angle >= 0)
			{
				labelBounds = new Rect(pointInSlice.X, pointInSlice.Y, width, height);
			}
			else if (angle < 180 && angle >= 90)
			{
				labelBounds = new Rect(pointInSlice.X - width, pointInSlice.Y, width, height);
			}
			else if (angle < 270 && angle >= 180)
			{
				labelBounds = new Rect(pointInSlice.X - width, pointInSlice.Y - height, width, height);
			}
			else
			{
				labelBounds = new Rect(pointInSlice.X, pointInSlice.Y - height, width, height);
			}
			
			// The box is clamped vertically so its top is not above y = 0 and its bottom not below
			// Viewport.Bottom. Horizontal overflow is left to ResolveRadialCollisions.
			if (labelBounds.Y < 0)
			{
				labelBounds = new Rect(labelBounds.X, 0, labelBounds.Width, labelBounds.Height);
			}
			if (labelBounds.Bottom > this.Viewport.Bottom)
			{
				labelBounds = new Rect(labelBounds.X, this.Viewport.Bottom - labelBounds.Height, labelBounds.Width, labelBounds.Height);
			}

			QuadTreeBoundingBox box = new QuadTreeBoundingBox()
				{
					CenterX = labelBounds.Left + labelBounds.Width / 2,
					CenterY = labelBounds.Top + labelBounds.Height / 2,
					HalfWidth = labelBounds.Width / 2,
					HalfHeight = labelBounds.Height / 2,
					Data = label
				};
			return box;
		}

		/// <summary>
		/// Changes IsHidden and records the label as moved only on an actual transition, so
		/// repeated calls add nothing.
		/// </summary>
		private void EnsureVisible(LabelCollisionInfo collisionInfo)
		{
			if (collisionInfo == null)
				return;
			if (!collisionInfo.IsHidden)
				return;

			collisionInfo.IsHidden = false;
			this._movedLabels.Add(collisionInfo);
		}

		/// <summary>
		/// Counterpart of EnsureVisible: it records the label only when it actually becomes hidden.
		/// </summary>
		private void EnsureHidden(LabelCollisionInfo collisionInfo)
		{
			if (collisionInfo == null)
				return;
			if (collisionInfo.IsHidden)
				return;

			collisionInfo.IsHidden = true;
			this._movedLabels.Add(collisionInfo);
		}

		/// <summary>
		/// Centers the label inside the slice near its outer edge, at the distance given by
		/// FindLabelOffset. It marks SliceInnerEnd when the label fits or the mode is
		/// RadialInsideEnd. In that mode a misfit is hidden and gets null; in other modes a misfit
		/// simply gets null.
		/// </summary>
		private QuadTreeBoundingBox TryInsideEnd(LabelCollisionInfo label)
		{
			QuadTreeBoundingBox box = null;

			PieSliceCollisionGeometry geom = ((PieSliceCollisionGeometry)label.ExtraTargetGeometry);
			if (geom == null)
				return null;

			Point symOrigin = this.GetSliceOrigin(geom);
			double width = label.LabelHalfWidth + label.LabelHalfWidth;
			double height = label.LabelHalfHeight + label.LabelHalfHeight;

			double angle = (geom.StartAngle + geom.EndAngle) / 2d;
			angle = MathUtil.Degrees(angle);
			double offset = FindLabelOffset(symOrigin, geom.Radius, geom, label);

			Point radialPoint = GeometryUtil.FindRadialPoint(symOrigin, angle, offset);
			Rect labelBounds = new Rect(radialPoint.X - width / 2, radialPoint.Y - height / 2, width, height);

			bool fitsInside = this.FitsInsideSlice(geom, labelBounds, label, symOrigin);
			if (fitsInside || this.Mode == LabelCollisionManagerCollisionMode.RadialInsideEnd)
			{
				label.ActualPosition = LabelCollisionPlacementPositions.SliceInnerEnd;

                if (!fitsInside && this.Mode == LabelCollisionManagerCollisionMode.RadialInsideEnd)
                {
                    this.EnsureHidden(label);
                }
                else
                {
                    box = new QuadTreeBoundingBox()
                    {
                        CenterX = labelBounds.Left + labelBounds.Width / 2,
                        CenterY = labelBounds.Top + labelBounds.Height / 2,
                        HalfWidth = labelBounds.Width / 2,
                        HalfHeight = labelBounds.Height / 2,
                        Data = label
                    };

                    this.EnsureVisible(label);

                    return box;
                }
			}

			return box;
		}

		/// <summary>
		/// Centers the label halfway between the inner and outer radius on the mid-angle. Example:
		/// Radius 100 and InnerRadius 40 put the center 70 from the origin, and InnerRadius 0 gives
		/// 50. A misfit returns null, and in RadialCenter mode the label is also hidden.
		/// </summary>
		private QuadTreeBoundingBox TryCenterPosition(LabelCollisionInfo label)
		{

			QuadTreeBoundingBox box = null;

			PieSliceCollisionGeometry geom = ((PieSliceCollisionGeometry)label.ExtraTargetGeometry);
			if (geom == null)
				return null;

			Point symOrigin = this.GetSliceOrigin(geom);
			double width = label.LabelHalfWidth + label.LabelHalfWidth;
			double height = label.LabelHalfHeight + label.LabelHalfHeight;

			double angle = (geom.StartAngle + geom.EndAngle) / 2d;
			angle = MathUtil.Degrees(angle);
			double labelOffset = geom.InnerRadius;

			// determine if it fits inside the slice
			Point centerPoint = GeometryUtil.FindRadialPoint(symOrigin, angle, geom.Radius - (geom.Radius - labelOffset) / 2);

			Rect labelBounds = new Rect(centerPoint.X - label.LabelHalfWidth, centerPoint.Y - label.LabelHalfHeight, width, height);
			bool fitsInside = this.FitsInsideSlice(geom, labelBounds, label, centerPoint);
			if (fitsInside || this.Mode == LabelCollisionManagerCollisionMode.RadialCenter)
			{
				label.ActualPosition = LabelCollisionPlacementPositions.SliceCenter;
                if (!fitsInside && this.Mode == LabelCollisionManagerCollisionMode.RadialCenter)
                {
                    this.EnsureHidden(label);
                }
                else
                {
                    this.EnsureVisible(label);

                    box = new QuadTreeBoundingBox()
                    {
                        CenterX = labelBounds.Left + labelBounds.Width / 2,
                        CenterY = labelBounds.Top + labelBounds.Height / 2,
                        HalfWidth = labelBounds.Width / 2,
                        HalfHeight = labelBounds.Height / 2,
                        Data = label
                    };
                    return box;
                }

			}
			
			return box;
		}

		/// <summary>
		/// Caller is responsible for checking against HalfWidth, HalfHeight
		/// </summary>
		/// <param name="center"></param>
		/// <param name="radius"></param>
		/// <param name="slice"></param>
		/// <param name="label"></param>
		/// <returns></returns>
		private static double FindLabelOffset(Point center, double radius, PieSliceCollisionGeometry slice, LabelCollisionInfo label)
		{

			// Finds how far from the origin the label center can go so that its outward-facing
			// corner just reaches the outer radius. The corner's direction is compared with the
			// mid-angle, that angle is scaled by the corner distance over the radius, signed by
			// which side the corner lies on, and added to the mid-angle. The point on the circle
			// at that angle is taken as the corner, and the center is backed off from it. The
			// result is that center's distance minus 5.
			double angle = (slice.StartAngle + slice.EndAngle) / 2d;
			angle = MathUtil.Degrees(angle);
			double radAngle = angle * Math.PI / 180.0;

			double x = 1;
			Point labelPointVector = GeometryUtil.FindRadialPoint(new Point(0d, 0d), angle, x);

			Point collPoint = GetCollisionPoint(slice, label);
			double hyp = Math.Sqrt(collPoint.X * collPoint.X + collPoint.Y * collPoint.Y);
			Point collNormal = new Point(collPoint.X / hyp, collPoint.Y / hyp);

			double angleToCollision = GetAngleBetween(labelPointVector, collNormal);
			double tempL = hyp / radius;
			double newCollisionAngle = angleToCollision * tempL;

			double normalAngle = GeometryUtil.GetAngleTo(new Point(0, 0), labelPointVector);

			if (GeometryUtil.GetAngleTo(new Point(0, 0), collNormal) < normalAngle)
			{
				newCollisionAngle = -newCollisionAngle;
			}

			double collisionAngle = radAngle + newCollisionAngle;
			Point newRp = GeometryUtil.FindRadialPoint(center, collisionAngle * 180 / Math.PI, radius);

			Point labelCenter = GetCenterFromCollisionPoint(slice, label, newRp);
			double offset = Math.Sqrt((labelCenter.X - center.X) * (labelCenter.X - center.X) + ((labelCenter.Y - center.Y) * (labelCenter.Y - center.Y)));

			return offset - 5;
		}

		/// <summary>
		/// Inverse of GetCollisionPoint: it steps from the outward corner back to the label center
		/// by the half extents. Example: mid-angle 30, halves (20, 5) and corner (150, 90) give a
		/// center of (130, 85).
		/// </summary>
		private static Point GetCenterFromCollisionPoint(PieSliceCollisionGeometry slice, LabelCollisionInfo label, Point collisionPointAtEnd)
		{
			double symAngle = (slice.StartAngle + slice.EndAngle) / 2;
			symAngle = MathUtil.Degrees(symAngle);
			symAngle = GeometryUtil.SimplifyAngle(symAngle);

			double halfWidth = label.LabelHalfWidth;
			double halfHeight = label.LabelHalfHeight;

			if (symAngle >= 0 && symAngle <= 90)
			{
				return new Point(collisionPointAtEnd.X - halfWidth, collisionPointAtEnd.Y - halfHeight);
			}
			else if (symAngle >= 90 && symAngle <= 180)
			{
				return new Point(collisionPointAtEnd.X + halfWidth, collisionPointAtEnd.Y - halfHeight);
			}
			else if (symAngle >= 180 && symAngle <= 270)
			{
				return new Point(collisionPointAtEnd.X + halfWidth, collisionPointAtEnd.Y + halfHeight);
			}
			else
			{
				return new Point(collisionPointAtEnd.X - halfWidth, collisionPointAtEnd.Y + halfHeight);
			}          
		}

		/// <summary>
		/// Returns the angle between two vectors in radians, 0 to π, from the normalized dot
		/// product. The result carries no sign; FindLabelOffset adds the sign separately.
		/// </summary>
		private static double GetAngleBetween(Point rectCenter, Point collisionVect)
		{
			double dot = rectCenter.X * collisionVect.X + rectCenter.Y * collisionVect.Y;

			double maga = Math.Sqrt(rectCenter.X * rectCenter.X + rectCenter.Y * rectCenter.Y);
			double magb = Math.Sqrt(collisionVect.X * collisionVect.X + collisionVect.Y * collisionVect.Y);

			return Math.Acos(dot / (maga * magb));
		}

		/// <summary>
		/// Picks the label corner, relative to its center, that points outward for the mid-angle's
		/// quadrant. Example: 30 degrees with halves (20, 5) gives (20, 5), and 200 degrees gives
		/// (-20, -5). Exactly 90, 180 and 270 fall into the earlier branch.
		/// </summary>
		private static Point GetCollisionPoint(PieSliceCollisionGeometry slice, LabelCollisionInfo label)
		{
			double symAngle = (slice.StartAngle + slice.EndAngle) / 2;
			symAngle = MathUtil.Degrees(symAngle);
			symAngle = GeometryUtil.SimplifyAngle(symAngle);

			double halfWidth = label.LabelHalfWidth;
			double halfHeight = label.LabelHalfHeight;
			
			if (symAngle >= 0 && symAngle <= 90)
			{
				return new Point(halfWidth, halfHeight);
			}
			else if (symAngle >= 90 && symAngle <= 180)
			{
				return new Point(-halfWidth, halfHeight);
			}
			else if (symAngle >= 180 && symAngle <= 270)
			{
				return new Point(-halfWidth, -halfHeight);
			}
			else
			{
				return new Point(halfWidth, -halfHeight);
			}          
		}

		/// <summary>
		/// Computes the point's angle around the center in degrees from the arcsine of the y
		/// offset, then adjusts it by the side of x. Example before SimplifyAngle: offset (-10, 0)
		/// gives 180 - 0 = 180, and offset (0, 10) gives 90, which x equal to centerX leaves
		/// unchanged.
		/// </summary>
		private static double FindAngle(double x, double centerX, double y, double centerY)
		{
			double c = MathUtil.Hypot(x - centerX, y - centerY);
			double C = Math.Asin((y - centerY) / c) * 180.0 / Math.PI;

			if (x < centerX)
				C = 180d - C;
			if (x > centerX)
				C = 360.0 + C;
			if (C == 360.0)
				C = 0d;

			return GeometryUtil.SimplifyAngle(C);
		}

		/// <summary>
		/// Orders labels by the y of their slice's outer-edge midpoint, smallest first, using a
		/// pairwise exchange sort. Equal keys are swapped too, so ties do not keep their input
		/// order. Every label must have pie-slice geometry.
		/// </summary>
		internal void SortLabels(List<LabelCollisionInfo> labels)
		{
			// Buble Sort
			double[] ys = new double[labels.Count];
			for (int i = 0; i < labels.Count; i++)
			{
				PieSliceCollisionGeometry geom = (PieSliceCollisionGeometry)labels[i].ExtraTargetGeometry;

				// go to outer end of the slice
				Point symOrigin = this.GetSliceOrigin(geom);
				double angle = (geom.StartAngle + geom.EndAngle) / 2d;
				angle = MathUtil.Degrees(angle);
				Point pointInSlice = GeometryUtil.FindRadialPoint(symOrigin, angle, geom.Radius);
				ys[i] = pointInSlice.Y;
			}

			for (int i = 0; i < labels.Count; i++)
			{
				for (int j = i + 1; j < labels.Count; j++)
				{
					if (ys[i] >= ys[j])
					{
						LabelCollisionInfo label = labels[i];
						labels[i] = labels[j];
						labels[j] = label;
						double y = ys[i];
						ys[i] = ys[j];
						ys[j] = y;
					}
				}
			}
		}

		/// <summary>
		/// Spreads the outer-end labels on one side of the pie so they stop overlapping. The
		/// forward pass pushes each later-sorted label below any earlier label it hits, and the
		/// backward pass pushes earlier labels above later ones. Each moved label is set back onto
		/// a circle PositionPadding past the radius. Finally, labels past the viewport's horizontal
		/// range are hidden. Every label here needs a placed box, and the first label's slice
		/// supplies the origin and radius for all.
		/// </summary>
		internal void ResolveRadialCollisions(List<LabelCollisionInfo> labels)
		{
			if (labels.Count == 0)
				return;

			double width = this.Viewport.Width;
			double height = this.Viewport.Height;
			int count = labels.Count;

			// use the first slice to find center, radius
			PieSliceCollisionGeometry firstGeom = (PieSliceCollisionGeometry)labels[0].ExtraTargetGeometry;
			double radius = firstGeom.Radius;
			Point symOrigin = this.GetSliceOrigin(firstGeom);

			bool fitOnTheEdge = true;

			int collisionCount = 0;
			// This recount covers all labels, not just this list. A -1 from a label without a box
			// leaves collisionCount below 1, which skips both passes.
			collisionCount = this.GetCurrentCollisionCount();

			double maxHeight = double.NegativeInfinity;
			double minHeight = double.PositiveInfinity;
			double totalHeight = 0;
			foreach (LabelCollisionInfo info in labels)
			{
				minHeight = Math.Min(minHeight, info.LabelHalfHeight + info.LabelHalfHeight);
				maxHeight = Math.Max(maxHeight, info.LabelHalfHeight + info.LabelHalfHeight);
				totalHeight += (info.LabelHalfHeight + info.LabelHalfHeight);
			}
			// Stacking is attempted only when the summed label heights fit within the viewport
			// height.
			if (totalHeight > height)
			{
				fitOnTheEdge = false;
			}
			if (fitOnTheEdge && collisionCount > 0)
			{
				for (int i = 0; i < count - 1; i++)
				{
					for (int j = i + 1; j < count; j++)
					{
						LabelCollisionInfo currLabel = labels[i];
						LabelCollisionInfo nextLabel = labels[j];
						if (currLabel.ActualLabelBox.Intersect(nextLabel.ActualLabelBox))
						{
							QuadTreeBoundingBox newOuterEndBounds = nextLabel.ActualLabelBox;
							double y = newOuterEndBounds.CenterY - newOuterEndBounds.HalfHeight;
							double w = newOuterEndBounds.HalfWidth + newOuterEndBounds.HalfWidth;

							double angle = this.GetRadialLabelAngle(nextLabel);
							angle = MathUtil.Degrees(angle);

							// The moved label's top goes just under the current label's bottom,
							// capped at the height minus the smallest label height.
							double maxy = Math.Min(currLabel.ActualLabelBox.CenterY + currLabel.ActualLabelBox.HalfHeight + 0.01,
								height - minHeight);

							// x is placed on a circle of radius + PositionPadding at the label's
							// vertical distance from the origin, measured from its pre-move top
							// plus half the smallest height. Example: radius 100, padding 10 and h
							// 66 give wc = sqrt(12100 - 4356) = 88.
							double wh = this.PositionPadding + radius;
							double h = Math.Abs(symOrigin.Y - (y + minHeight / 2));
							double wc = Math.Sqrt(Math.Abs(wh * wh - h * h));
							// For mid-angles between 90 and 270 the label goes on the left. wc
							// becomes -(w + wc), so the label's right edge, rather than its left,
							// lands on the circle.
							if (GeometryUtil.SimplifyAngle(angle) > 90 && GeometryUtil.SimplifyAngle(angle) < 270)
							{
								wc = (w + wc) * -1;
							}
							double cx = symOrigin.X + wc;

							QuadTreeBoundingBox newMovedBounds = new QuadTreeBoundingBox()
							{
								CenterX = cx + newOuterEndBounds.HalfWidth,
								CenterY = maxy + newOuterEndBounds.HalfHeight,
								HalfWidth = newOuterEndBounds.HalfWidth,
								HalfHeight = newOuterEndBounds.HalfHeight,
								Data = nextLabel
							};


							// The old box comes out of the tree, the new links are computed, and
							// the new box goes in; UpdateLabelBox leaves insertion to the caller.
							if (nextLabel.ActualLabelBox != null)
							{
								this.Tree.Remove(nextLabel.ActualLabelBox);
							}
							this.UpdateLabelBox(nextLabel, newMovedBounds);
							this.Tree.Insert(nextLabel.ActualLabelBox);
						}

					}
				}

				for (int i = count - 1; i > 0; i--)
				{
					for (int j = i - 1; j >= 0; j--)
					{
						LabelCollisionInfo currLabel = labels[i];
						LabelCollisionInfo nextLabel = labels[j];
						if (currLabel.ActualLabelBox.Intersect(nextLabel.ActualLabelBox))
						{
							QuadTreeBoundingBox newOuterEndBounds = nextLabel.ActualLabelBox;
							double y = newOuterEndBounds.CenterY - newOuterEndBounds.HalfHeight;
							double w = newOuterEndBounds.HalfWidth + newOuterEndBounds.HalfWidth;

							// The backward pass sets the moved label's top one smallest-height
							// above the current label's top, but never above y = 0.
							double maxy = Math.Max(currLabel.ActualLabelBox.CenterY - currLabel.ActualLabelBox.HalfHeight - minHeight - 0.01,
							0d);

							double wh = this.PositionPadding + radius;
							double h = Math.Abs(symOrigin.Y - (y + minHeight / 2));
							double wc = Math.Sqrt(Math.Abs(wh * wh - h * h));
							double angle = MathUtil.Degrees(this.GetRadialLabelAngle(nextLabel));
							if (GeometryUtil.SimplifyAngle(angle) > 90 && GeometryUtil.SimplifyAngle(angle) < 270)
							{
								wc = (w + wc) * -1;
							}
							double cx = symOrigin.X + wc;

							QuadTreeBoundingBox newMovedBounds = new QuadTreeBoundingBox()
							{
								CenterX = cx + newOuterEndBounds.HalfWidth,
								CenterY = maxy + newOuterEndBounds.HalfHeight,
								HalfWidth = newOuterEndBounds.HalfWidth,
								HalfHeight = newOuterEndBounds.HalfHeight,
								Data = nextLabel
							};


							if (nextLabel.ActualLabelBox != null)
							{
								this.Tree.Remove(nextLabel.ActualLabelBox);
							}
							this.UpdateLabelBox(nextLabel, newMovedBounds);
							this.Tree.Insert(nextLabel.ActualLabelBox);
						}

					}
				}


			}


			// Uses 0 to Viewport.Width as the horizontal range. Labels wholly outside it are
			// always hidden and unlinked; labels partly outside are hidden only when
			// AllowRadialEdgeCollisions is false.
			foreach (LabelCollisionInfo info in labels)
			{
				Rect bounds = info.ActualLabelBox.ToRect();
				if (bounds.Left > width || bounds.Right < 0)
				{
					this.EnsureHidden(info);

					if (info.ActualLabelBox != null)
					{
						Tree.Remove(info.ActualLabelBox);
					}
					// Passing null detaches the label from every partner and clears its own list.
					this.UpdateCollisions(info, null);

					info.ActualLabelBox = null;
				}
				else if (bounds.Left < 0)
				{
					if (this.AllowRadialEdgeCollisions == false)
					{
						this.EnsureHidden(info);

						if (info.ActualLabelBox != null)
						{
							Tree.Remove(info.ActualLabelBox);
						}
						this.UpdateCollisions(info, null);

						info.ActualLabelBox = null;
					}
				}
				else if (bounds.Right > width)
				{
					if (this.AllowRadialEdgeCollisions == false)
					{
						this.EnsureHidden(info);

						if (info.ActualLabelBox != null)
						{
							Tree.Remove(info.ActualLabelBox);
						}
						this.UpdateCollisions(info, null);

						info.ActualLabelBox = null;
					}
				}
			}

		}

		/// <summary>
		/// Returns the mid-angle in the slice's own units; callers convert it with
		/// MathUtil.Degrees.
		/// </summary>
		private double GetRadialLabelAngle(LabelCollisionInfo nextLabel)
		{
			PieSliceCollisionGeometry geom = (PieSliceCollisionGeometry)nextLabel.ExtraTargetGeometry;
			return (geom.StartAngle + geom.EndAngle) / 2d;
		}

		/// <summary>
		/// Rounding to five decimals absorbs float error; for example, a span computing to
		/// 359.9999999999 rounds to 360.
		/// </summary>
		internal static double RoundAngle(double angle)
		{
			return Math.Round(angle, 5);
		}

		/// <summary>
		/// A slice whose angular span rounds to 360 degrees counts as a full circle.
		/// </summary>
		private bool IsCircle(PieSliceCollisionGeometry slice)
		{
			return LabelCollisionManager.RoundAngle( MathUtil.Degrees( Math.Abs( slice.EndAngle - slice.StartAngle ) ) ) == 360;
		}

		/// <summary>
		/// A label fits when all four of its corners lie within slice.Radius of the origin and, for
		/// a partial slice, all corner angles fall between the start and end angles. Only the outer
		/// radius is tested.
		/// </summary>
		internal bool FitsInsideSlice(PieSliceCollisionGeometry slice, Rect labelBounds, LabelCollisionInfo label, Point center)
		{                    
			if (slice == null)
			{
				return false;
			}

			Point symOrigin = this.GetSliceOrigin(slice);
			double startAngle = Math.Min(slice.StartAngle, slice.EndAngle);
			double endAngle = Math.Max(slice.StartAngle, slice.EndAngle);
			startAngle = MathUtil.Degrees(startAngle);
			endAngle = MathUtil.Degrees(endAngle);

			bool crossesOver = false;
			bool isCircle = false;

			Point startRadial = GeometryUtil.FindRadialPoint(symOrigin, startAngle, slice.Radius);
			Point endRadial = GeometryUtil.FindRadialPoint(symOrigin, endAngle, slice.Radius);

			// Start and end are recomputed through FindAngle from their points on the rim, so they
			// use the same angle convention as the corner angles below.
			startAngle = FindAngle(startRadial.X, symOrigin.X, startRadial.Y, symOrigin.Y);
			endAngle = FindAngle(endRadial.X, symOrigin.X, endRadial.Y, symOrigin.Y);
			
			if (IsCircle(slice))
			{
				isCircle = true;
			}
			double hyp = MathUtil.Hypot(labelBounds.Right - symOrigin.X, labelBounds.Top - symOrigin.Y);
			if (hyp > slice.Radius)
				return false;
			hyp = MathUtil.Hypot(labelBounds.Right - symOrigin.X, labelBounds.Bottom - symOrigin.Y);
			if (hyp > slice.Radius)
				return false;
			hyp = MathUtil.Hypot(labelBounds.Left - symOrigin.X, labelBounds.Top - symOrigin.Y);
			if (hyp > slice.Radius)
				return false;
			hyp = MathUtil.Hypot(labelBounds.Left - symOrigin.X, labelBounds.Bottom - symOrigin.Y);
			if (hyp > slice.Radius)
				return false;
			// A full circle skips the angle test, since every direction lies inside it.
			if (isCircle)
				return true;

			// check if the slice crosses over the zero angle
			if (startAngle > endAngle)
			{
				// A slice that crosses 0 degrees is unwrapped: the start becomes negative and
				// corners past 180 are shifted down by 360. Example: start 330 and end 30 become
				// -30 to 30, and a corner at 350 becomes -10, which passes.
				startAngle -= 360;
				crossesOver = true;
			}

			// Top Right
			double angle = FindAngle(labelBounds.Right, symOrigin.X, labelBounds.Top, symOrigin.Y);
			if (crossesOver && angle > 180 && angle < 360)
			{
				angle -= 360;
			}

			if (angle < startAngle || angle > endAngle)
			{
				return false;
			}

			// Bottom Right
			angle = FindAngle(labelBounds.Right, symOrigin.X, labelBounds.Bottom, symOrigin.Y);
			if (crossesOver && angle > 180 && angle < 360)
			{
				angle -= 360;
			}

			if (angle < startAngle || angle > endAngle)
			{
				return false;
			}

			// Top Left
			angle = FindAngle(labelBounds.Left, symOrigin.X, labelBounds.Top, symOrigin.Y);
			if (crossesOver && angle > 180 && angle < 360)
			{
				angle -= 360;
			}

			if (angle < startAngle || angle > endAngle)
			{
				return false;
			}

			// Bottom Left
			angle = FindAngle(labelBounds.Left, symOrigin.X, labelBounds.Bottom, symOrigin.Y);
			if (crossesOver && angle > 180 && angle < 360)
			{
				angle -= 360;
			}

			if (angle < startAngle || angle > endAngle)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// This origin is the center for all of the radial math in this class.
		/// </summary>
		public Point GetSliceOrigin(PieSliceCollisionGeometry slice)
		{
			return new Point(slice.CenterX, slice.CenterY);
		}

		/// <summary>
		/// Covers the five Radial modes; Wise and GreedyCenterOfMass are not among them and use
		/// compass placement.
		/// </summary>
		private bool IsRadialMode(LabelCollisionManagerCollisionMode mode)
		{
			if (mode == LabelCollisionManagerCollisionMode.RadialCenter ||
				mode == LabelCollisionManagerCollisionMode.RadialBestFit ||
				mode == LabelCollisionManagerCollisionMode.RadialOutsideEnd ||
				mode == LabelCollisionManagerCollisionMode.RadialInsideStart ||
				mode == LabelCollisionManagerCollisionMode.RadialInsideEnd)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Makes two passes over PreferredPlacements. The first takes the earliest position where
		/// neither the label box nor the target box collides with anything, and it creates missing
		/// target and geometry boxes along the way. If that fails, the second pass places the label
		/// at the position with the least total intersection area and links it to what it hits.
		/// Only the first pass makes the result true.
		/// </summary>
		internal bool FindOptimisticPosition(LabelCollisionInfo info, bool allowBoundaryCollision)
		{
			// fill in the best position based on our try positions priority
			// Gets more expensive, but is best overall solution
			List<LabelCollisionPlacementPositions> positions = this.PreferredPlacements;
			bool wasHidden = info.IsHidden;
			info.IsHidden = false;
			bool positioned = false;

			if (positioned == false)
			{
				for (int i = 0; i < positions.Count; i++)
				{
					QuadTreeBoundingBox box = this.TryPosition(info, positions[i], 0d, 0d, allowBoundaryCollision);
					// Slice helpers inside TryPosition can hide the label. Once it is hidden, no
					// further positions are tried and the fallback pass is skipped.
					if (info.IsHidden)
						break;
					if (box != null)
					{
						// CheckCollision ignores the label's own boxes except its extra geometry,
						// so true here means the box is free of other labels' boxes.
						positioned = !this.CheckCollision(box, info);
					
						QuadTreeBoundingBox targetBox = info.TargetBox;
						// initialize our target bounds
						if (targetBox == null)
						{
							targetBox = new QuadTreeBoundingBox();
							targetBox.Data = info;
							targetBox.CenterX = info.TargetX;
							targetBox.CenterY = info.TargetY;
							targetBox.HalfWidth = info.TargetHalfWidth;
							targetBox.HalfHeight = info.TargetHalfHeight;
							this.Tree.Insert(targetBox);
							info.TargetBox = targetBox;
						}
						if (info.ExtraTargetGeometry != null && info.ExtraTargetGeometryBox == null)
						{
							info.ExtraTargetGeometryBox = QuadTreeBoundingBox.FromRect(info.ExtraTargetGeometry.BoundingBox);
							info.ExtraTargetGeometryBox.Data = info;
							this.Tree.Insert(info.ExtraTargetGeometryBox);
						}

						// The target box must be clear too, matching GetScore, which also counts
						// overlaps on the target box.
						bool hasTargetCollision = this.CheckCollision(targetBox, info);
						positioned = positioned && !hasTargetCollision;

						if (positioned == true)
						{

							
							info.ActualLabelBox = box;
							if (positions[i] != LabelCollisionPlacementPositions.SliceBestFit)
							{
								info.ActualPosition = positions[i];
							}

							info.ActualCenterX = info.ActualLabelBox.CenterX;
							info.ActualCenterY = info.ActualLabelBox.CenterY;
							this.Tree.Insert(info.ActualLabelBox);
							this._movedLabels.Add(info);
							break;
						}
					}
				}
			}
			if (positioned == false && info.IsHidden == false)
			{
				// try to make placement that creates the least amount of collisions
				double lowestOverlapTotal = double.PositiveInfinity;
				int lowestOverlapIndex = 0;
				List<LabelCollisionInfo> lowestNewCollisions = null;

				for (int i = 0; i < positions.Count; i++)
				{
					double overlapTotal = 0d;
					List<LabelCollisionInfo> newCollisions = null;
                    HashSet<LabelCollisionInfo> currColliding = new HashSet<LabelCollisionInfo>();
					if (this._useOverlapAmount == false)
					{
						newCollisions = new List<LabelCollisionInfo>();
					}



					QuadTreeBoundingBox box = this.TryPosition(info, positions[i], 0d, 0d, allowBoundaryCollision);

					if (box == null)
					{

						continue;
					}
					
										
					// The overlap area is summed from every intersecting box in the touched
					// leaves, without owner filtering.
					List<QuadTreeNode> nodes = this.Tree.FindLeaves(box);
					for (int k = 0; k < nodes.Count; k++)
					{
						LinkedListNode<QuadTreeBoundingBox> potentialCol = nodes[k].Points.First;
						while (potentialCol != null)
						{
							QuadTreeBoundingBox colBox = potentialCol.Value;
							if (!this.CheckIntersect(box, colBox))
							{
								potentialCol = potentialCol.Next;
								continue;
							}

							overlapTotal += box.InsersectionArea(colBox);
							if (this._useOverlapAmount == false)
							{
								if (currColliding.Contains((LabelCollisionInfo)colBox.Data) == false)
								{
									newCollisions.Add((LabelCollisionInfo)colBox.Data);
									currColliding.Add((LabelCollisionInfo)colBox.Data);
								}
							}
							potentialCol = potentialCol.Next;
						}
					}
					// A label with no target box gets a temporary one for this scan only; it is
					// not inserted into the tree.
					QuadTreeBoundingBox targetBox = info.TargetBox;
					if (targetBox == null)
					{
						targetBox = new QuadTreeBoundingBox();
						targetBox.Data = info;
						targetBox.CenterX = info.TargetX;
						targetBox.CenterY = info.TargetY;
						targetBox.HalfWidth = info.TargetHalfWidth;
						targetBox.HalfHeight = info.TargetHalfHeight;
					}


					nodes = this.Tree.FindLeaves(targetBox);

					for (int k = 0; k < nodes.Count; k++)
					{
						LinkedListNode<QuadTreeBoundingBox> potentialCol = nodes[k].Points.First;
						while (potentialCol != null)
						{
							QuadTreeBoundingBox colBox = potentialCol.Value;
							if (this.ShouldSkipCollision(potentialCol.Value, info))
							{
								potentialCol = potentialCol.Next;
								continue;
							}
							if (this.BothTargets(targetBox, colBox))
							{
								potentialCol = potentialCol.Next;
								continue;
							}


							if (!this.CheckIntersect(targetBox, colBox))
							{
								potentialCol = potentialCol.Next;
								continue;
							}

							if (this._useOverlapAmount == false)
							{
								if (currColliding.Contains((LabelCollisionInfo)colBox.Data) == false)
								{
									newCollisions.Add((LabelCollisionInfo)colBox.Data);
									currColliding.Add((LabelCollisionInfo)colBox.Data);
								}
							}
							potentialCol = potentialCol.Next;
						}
					}
					
					// Strict less-than keeps the earliest position on ties, so the preferred order
					// breaks ties.
					if (overlapTotal < lowestOverlapTotal)
					{
						if (this.TryPosition(info, positions[i], 0d, 0d, allowBoundaryCollision) != null)
						{
							lowestOverlapTotal = overlapTotal;
							lowestOverlapIndex = i;

							if (this._useOverlapAmount == false)
							{
								lowestNewCollisions = newCollisions;
							}
						}
					}
				}



				// The winning box is rebuilt here, since candidate boxes were not kept.
				QuadTreeBoundingBox finalCenterBox = this.TryPosition(info, positions[lowestOverlapIndex], 0d, 0d, allowBoundaryCollision);

				info.Colliding = true;
				
				if (positioned == false && finalCenterBox == null && wasHidden == true)
				{
					info.IsHidden = true;
				}
				else
				{
					info.IsHidden = false;
				}
				
				// lowestNewCollisions is still null when no candidate was recorded.
				// UpdateCollisions then clears the label's links and returns false, and the method
				// returns before finalCenterBox is used.
				if (!this.UpdateCollisions(info, lowestNewCollisions))
				{
					return false;
				}

				info.ActualLabelBox = finalCenterBox;
				info.ActualPosition = positions[lowestOverlapIndex];

				info.ActualCenterX = info.ActualLabelBox.CenterX;
				info.ActualCenterY = info.ActualLabelBox.CenterY;
				
				this.Tree.Insert(info.ActualLabelBox);
				this._movedLabels.Add(info);
			}
			// A fallback placement still returns false, so callers check ActualLabelBox to tell
			// placed labels from unplaced ones.
			return positioned;
		}

		/// <summary>
		/// Replaces the label's CollidesWith with newCollisions and keeps both sides of each link;
		/// the caller's list becomes the label's list by reference. _overlappingCount drops for the
		/// label if it had links and for each old partner left with none. It then rises for the
		/// label if the new list is non-empty and for each partner that gains its first link. Null
		/// clears the label, records it as moved and returns false. With overlap amounts on,
		/// nothing changes and it returns true.
		/// </summary>
		private bool UpdateCollisions(LabelCollisionInfo info, List<LabelCollisionInfo> newCollisions)
		{
			// update collides with list
			if (this._useOverlapAmount == false)
			{
				// remove from current collidesWith
				if (info.CollidesWith != null)
				{
					if (info.CollidesWith.Count > 0)
					{
						this._overlappingCount--;
						for (int i = info.CollidesWith.Count - 1; i >= 0; i--)
						{
							LabelCollisionInfo prevCollidesWithCurrent = info.CollidesWith[i];
							if (prevCollidesWithCurrent.CollidesWith != null)
							{
								prevCollidesWithCurrent.CollidesWith.Remove(info);
								if (prevCollidesWithCurrent.CollidesWith.Count == 0)
								{
									this._overlappingCount--;
								}
							}
						}
					}
				}
				if (newCollisions == null)
				{
					info.CollidesWith = null;
					info.Colliding = false;
					this._movedLabels.Add(info);
					return false;
				}
				info.CollidesWith = newCollisions;
				if (newCollisions.Count > 0)
				{
					this._overlappingCount++;
				}

				for (int i = 0; i < newCollisions.Count; i++)
				{
					LabelCollisionInfo next = newCollisions[i];
					if (next.CollidesWith == null)
					{
						next.CollidesWith = new List<LabelCollisionInfo>();
					}

					// Contains keeps a partner from listing this label twice when the link already
					// exists.
					if (next.CollidesWith.Contains(info) == false)
					{
						if (next.CollidesWith.Count == 0)
						{
							this._overlappingCount++;
						}
						next.CollidesWith.Add(info);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Skips boxes owned by the label itself except its extra-geometry box, so a label can
		/// still register contact with its own geometry.
		/// </summary>
		private bool ShouldSkipCollision(QuadTreeBoundingBox box, LabelCollisionInfo info)
		{
			
			if (box.Data == info)
			{
				if (box.Data == null || ((LabelCollisionInfo)box.Data).ExtraTargetGeometryBox != box)
					return true;
				else
					return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Tests whether any box collides, apart from the label's own non-geometry boxes and its
		/// own target-to-geometry pairing. break leaves only the current leaf's list; later leaves
		/// are still scanned but cannot clear the result.
		/// </summary>
		private bool CheckCollision(QuadTreeBoundingBox box, LabelCollisionInfo info)
		{
			
			bool result = false;
			List<QuadTreeNode> nodes = this.Tree.FindLeaves(box);
			for (int k = 0; k < nodes.Count; k++)
			{
				LinkedListNode<QuadTreeBoundingBox> potentialCol = nodes[k].Points.First;
				while (potentialCol != null)
				{
					if (this.ShouldSkipCollision(potentialCol.Value, info))
					{
						potentialCol = potentialCol.Next;
						continue;
					}
					QuadTreeBoundingBox colBox = potentialCol.Value;
					if (this.BothTargets(box, colBox))
					{
						potentialCol = potentialCol.Next;
						continue;
					}

					if (this.CheckIntersect(box, colBox))
					{


						result = true;
						break;
					}
					else
					{
						potentialCol = potentialCol.Next;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Maps the force vector's direction onto eight 45-degree sectors, each giving three
		/// neighboring compass positions; 90 degrees maps to the bottom positions. Sector edges
		/// match two tests and the later one wins: exactly 22.5 gives Right, BottomRight, Bottom.
		/// </summary>
		private LabelCollisionPlacementPositions[] GetPlacementIndicesForForceVector(QuadTreeForceVector forceVector)
		{
			LabelCollisionPlacementPositions[] positions = new LabelCollisionPlacementPositions[3];
			double angle = GeometryUtil.GetAngleTo(new Point(0d, 0d), new Point(forceVector.X, forceVector.Y));
			angle = (angle * 180) / Math.PI;
			angle = GeometryUtil.SimplifyAngle(angle);


			if ((angle >= 0 && angle <= 22.5) || (angle >= 337.5 && angle <= 360))
			{
				positions[0] = LabelCollisionPlacementPositions.Right;
				positions[1] = LabelCollisionPlacementPositions.TopRight;
				positions[2] = LabelCollisionPlacementPositions.BottomRight;
			}
			if (angle >= 22.5 && angle <= 67.5)
			{
				positions[0] = LabelCollisionPlacementPositions.Right;
				positions[1] = LabelCollisionPlacementPositions.BottomRight;
				positions[2] = LabelCollisionPlacementPositions.Bottom;
			}
			if (angle >= 67.5 && angle <= 112.5)
			{
				positions[0] = LabelCollisionPlacementPositions.BottomRight;
				positions[1] = LabelCollisionPlacementPositions.Bottom;
				positions[2] = LabelCollisionPlacementPositions.BottomLeft;
			}
			if (angle >= 112.5 && angle <= 157.5)
			{
				positions[0] = LabelCollisionPlacementPositions.Bottom;
				positions[1] = LabelCollisionPlacementPositions.BottomLeft;
				positions[2] = LabelCollisionPlacementPositions.Left;
			}
			if (angle >= 157.5 && angle <= 202.5)
			{
				positions[0] = LabelCollisionPlacementPositions.BottomLeft;
				positions[1] = LabelCollisionPlacementPositions.Left;
				positions[2] = LabelCollisionPlacementPositions.TopLeft;
			}
			if (angle >= 202.5 && angle <= 247.5)
			{
				positions[0] = LabelCollisionPlacementPositions.Left;
				positions[1] = LabelCollisionPlacementPositions.TopLeft;
				positions[2] = LabelCollisionPlacementPositions.Top;
			}
			if (angle >= 247.5 && angle <= 292.5)
			{
				positions[0] = LabelCollisionPlacementPositions.TopLeft;
				positions[1] = LabelCollisionPlacementPositions.Top;
				positions[2] = LabelCollisionPlacementPositions.TopRight;
				
			}
			if (angle >= 292.5 && angle <= 337.5)
			{
				positions[0] = LabelCollisionPlacementPositions.Top;
				positions[1] = LabelCollisionPlacementPositions.TopRight;
				positions[2] = LabelCollisionPlacementPositions.Right;
			}

			// With overrides, disallowed positions are dropped while the order is kept. The method
			// returns null if none survive.
			if (this._hasPositionOverrides)
			{
				int total = 0;
				for (int i = 0; i < positions.Length; i++)
				{
					if (this._allowedPositions[(int)positions[i]])
					{
						total++;
					}
				}

				if (total == 0)
				{
					return null;
				}
				int index = 0;
				LabelCollisionPlacementPositions[] newPositions = new LabelCollisionPlacementPositions[total];
				for (int i = 0; i < positions.Length; i++)
				{
					if (this._allowedPositions[(int)positions[i]])
					{
						newPositions[index] = positions[i];
						index++;
					}
				}
				positions = newPositions;
			}

			return positions;
		}

		/// <summary>
		/// Returns the owner of the first placed label box that meets a 10 by 10 box around the
		/// point. Target and geometry boxes are skipped.
		/// </summary>
		public LabelCollisionInfo TestHit(Point position, bool isFinger)
		{
			bool result = false;
			QuadTreeBoundingBox col = null;
			QuadTreeBoundingBox checkBox = new QuadTreeBoundingBox();
			checkBox.CenterX = position.X;
			checkBox.CenterY = position.Y;
			checkBox.HalfWidth = 5;
			checkBox.HalfHeight = 5;
			List<QuadTreeNode> nodes = this.Tree.FindLeaves(checkBox);
			for (int k = 0; k < nodes.Count; k++)
			{
				LinkedListNode<QuadTreeBoundingBox> potentialCol = nodes[k].Points.First;
				while (potentialCol != null)
				{
					QuadTreeBoundingBox colBox = potentialCol.Value;
					if (((LabelCollisionInfo)colBox.Data).TargetBox == colBox || ((LabelCollisionInfo)colBox.Data).ExtraTargetGeometryBox == colBox)
					{
						potentialCol = potentialCol.Next;
						continue;
					}

					if (this.CheckIntersect(checkBox, colBox))
					{
						col = colBox;

						result = true;
						break;
					}
					else
					{
						potentialCol = potentialCol.Next;
					}
				}
			}

			if (result)
			{
				return (LabelCollisionInfo)col.Data;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Determines if all our labels are super close to each other
		/// </summary>
		/// <returns></returns>
		public bool CollisionsAreHyperDense()
		{
			// Uses the spans from the last GetCurrentCollisionCount call. Both start at 0, so this
			// returns true before any count has run.
			return this.CollisionSpanX < 10 && this.CollisionSpanY < 10;
		}
		#endregion Methods

		#region Members    
		/// <summary>
		/// Set when positionOverrides were given; it enables the _allowedPositions filter.
		/// </summary>
		private bool _hasPositionOverrides;
		/// <summary>
		/// Mirrors the linked list's length for the random pick in DoAnnealingStep.
		/// </summary>
		private int _labelCount = 0;
		/// <summary>
		/// True while a delayed step is pending, so that CollisionStep does not queue a second one.
		/// </summary>
		private bool _stepQueued = false;
		private bool _stepCancelled = false;
		private int _totalSteps;
		/// <summary>
		/// Counts annealing moves against _totalSteps across batches.
		/// </summary>
		private int _currentStep;
		private double _initialTemp;
		private double _temp;
        /// <summary>
        /// Shared by all instances, and used only when no test randomness source is registered.
        /// </summary>
        private static Random _rand = new Random();
        private IRandomnessGenerator _randomnessGenerator;

		/// <summary>
		/// Compared against 0 to decide whether another Wise batch runs.
		/// </summary>
		private int _overlappingCount = 0;

		/// <summary>
		/// When set, GetScore and the placement helpers use summed overlap area instead of link
		/// tracking.
		/// </summary>
		private bool _useOverlapAmount = false;
        private bool _allowLabelShifting = false;

		/// <summary>
		/// Placement order and annealing index order follow this list's insertion order.
		/// </summary>
		private LinkedList<LabelCollisionInfo> _labels = new LinkedList<LabelCollisionInfo>();
		/// <summary>
		/// Labels whose box, visibility or colliding state changed in this batch. Entries can
		/// repeat, because several paths add the same label.
		/// </summary>
		private List<LabelCollisionInfo> _movedLabels = new List<LabelCollisionInfo>();

		// for overriden try _allowedPositions
		private bool[] _allowedPositions = new bool[8];
		private LabelCollisionPlacementPositions[] _cachedPositionOverrides = null;
		#endregion Members
	}
}
