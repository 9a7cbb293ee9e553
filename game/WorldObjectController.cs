/*
 * Moves one pooled obstacle or pickup toward the player along z and tests whether the player is in
 * its cell. WorldObjectsController drives each active instance every frame: OnUpdateForward lowers
 * z by the distance run, OnReceiveUpdate bends the transform along DeformController's curve, and
 * HitTest decides between a hit, a side bump or nothing. OnReceiveStart and OnReceiveDespawn
 * bracket each pooled use, and a picked-up item shrinks away through OnDissapear before it returns
 * to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using SolreVio;

public class WorldObjectController : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances and created on the first OnReceiveStart; it is separate from the
    /// list that WorldObjectsController keeps.
    /// </summary>
    public static List<WorldObjectController> activeWorldObjects;
    
    public PathCoverage pathCoverage;
    public MultiBool.B2D9x9 staticPathCoverage;

    /// <summary>
    /// hitDepth is half the depth of the z window around the player in which HitTest checks cells.
    /// </summary>
    [HeaderAttribute("Configuration")]
    public float hitDepth = 0.5f;
    public bool isPickable;
    public bool collidable;

    protected bool isHitted;
    protected Vector3 position;
    /// <summary>
    /// Set once the object has been inside the hit window while the player was outside its cell; a
    /// later match then means the player steered in from the side.
    /// </summary>
    protected bool isPlayerHitttingZ;
    /// <summary>
    /// Seconds left before another side bump can happen.
    /// </summary>
    protected float didHitSideTimer;

    public VerticalPath verticalPath { get; private set; }
    public HorizontalPath horizontalPath { get; private set; }

    public bool isDissapearing { get; private set; }

    public virtual void OnReceiveStart()
    {
        if (activeWorldObjects == null)
            activeWorldObjects = new List<WorldObjectController>();

        activeWorldObjects.Add(this);

        isDissapearing = false;
        transform.localScale = Vector3.one;
    }

    public virtual void OnReceiveUpdate()
    {
        float _z = position.z;
        // The bend grows with the square of the distance: at z 10 the offset is posOverDist, and
        // at z 50 it is 25 times that. Only x and y are bent; the unbent position keeps z and is
        // what HitTest reads.
        Vector3 _curvOffset = DeformController.INSTANCE.posOverDist * (_z * _z) / 100;
        transform.localPosition = position + new Vector3(_curvOffset.x, _curvOffset.y, 0);
        // Rotation grows linearly, by rotOverDist for every 100 units of z.
        transform.localEulerAngles = DeformController.INSTANCE.rotOverDist * _z / 100;

        if (didHitSideTimer > 0)
        {
            didHitSideTimer -= Time.deltaTime;
        }
    }

    public void SetZ(float z)
    {
        position.z = z;
    }

    public virtual void OnReceiveHit()
    {
        isHitted = true;
    }

    /// <summary>
    /// Clears the per-use hit state so the pooled object starts fresh on its next spawn.
    /// </summary>
    public virtual void OnReceiveDespawn()
    {
        isHitted = false;
        isPlayerHitttingZ = false;
        didHitSideTimer = 0;
        activeWorldObjects.Remove(this);
    }

    public void OnUpdateForward(float _delta)
    {
        position -= new Vector3(0, 0, _delta);
    }

    /// <summary>
    /// True once the object is 25 units past the player.
    /// </summary>
    public bool ShouldDespawn()
    {
        return position.z < -25;
    }

    public virtual void OnDissapear()
    {
        isDissapearing = true;
        // Scales to zero over 0.01 s; CompleteDissapear then resets the object, drops it from the
        // spawner's active list and returns it to the pool.
        LeanTween.scale(gameObject, Vector3.zero, 0.01f).setOnComplete(CompleteDissapear);
    }

    void CompleteDissapear()
    {
        OnReceiveDespawn();
        WorldObjectsController.INSTANCE.RemoveFromActiveWorldObjects(this);
        SimplePool.Despawn(gameObject);
    }

    public bool HitTest()
    {
        // Tests only while z lies strictly between -hitDepth and hitDepth; with 0.5 that is -0.5 <
        // z < 0.5. Leaving the window clears the side-entry flag.
        if (position.z >= hitDepth || position.z <= -hitDepth)
        {
            isPlayerHitttingZ = false;
            return false;
        }
        
        bool _isHitting = false;
        VerticalPath _activePath = PlayerController.GetActiveVerticalPath();
        HorizontalPath _activeHorPath = PlayerController.GetActiveHorizontalPath();

        // The player's vertical path is its target height, but its horizontal path is the lane the
        // model is currently nearest to, so a lane change counts only once the model is past
        // halfway.
        if (pathCoverage == PathCoverage.dynamicCoverage || pathCoverage == PathCoverage.fullDynamicCoverage)
        {
            _isHitting |= verticalPath == _activePath && horizontalPath == _activeHorPath;
        }

        if (pathCoverage == PathCoverage.staticCoverage)
        {
            // For static coverage, the set cells replace any earlier result; any coverage other
            // than these three never reports a hit.
            _isHitting = staticPathCoverage.IsHittingAtPaths(_activePath, _activeHorPath);
        }

        if (_isHitting)
        {
            // A frontal entry, or any touch of a pickup, counts as a hit. A non-pickup entered
            // from the side instead sends the player back to its previous lane, at most once every
            // 0.2 s, and reports no hit.
            if (isPlayerHitttingZ && !isPickable)
            {
                if(didHitSideTimer <= 0)
                {
                    didHitSideTimer = 0.2f;
                    PlayerController.INSTANCE.BouncePath();
                }
                
                return false;
            }

            return true;
        }
        else
        {
            isPlayerHitttingZ = true;
        }

        return false;
    }

    public bool IsHitted()
    {
        return isHitted;
    }

    /// <summary>
    /// Static coverage ignores the given lane and centers the object, whose cell grid is laid out
    /// around the center lane. The object starts 150 units ahead, and its transform is updated at
    /// once.
    /// </summary>
    public void SetPaths(HorizontalPath horizontalPath, VerticalPath verticalPath)
    {
        if (pathCoverage == PathCoverage.dynamicCoverage || pathCoverage == PathCoverage.fullDynamicCoverage)
        {
            this.horizontalPath = horizontalPath;
            this.verticalPath = verticalPath;
        }

        if (pathCoverage == PathCoverage.staticCoverage)
        {
            this.horizontalPath = HorizontalPath.center;
            this.verticalPath = verticalPath;
        }

        position = new Vector3(PlayerController.GetHorizontalPathOffset(this.horizontalPath), PlayerController.GetVerticalPathOffset(this.verticalPath), 150);
        OnReceiveUpdate();
    }

    private void OnDrawGizmos()
    {
        // The box depth is the full hit window, 2 × hitDepth.
        Vector3 _gizmoScale = new Vector3(2, 2, hitDepth * 2);
		if(pathCoverage == PathCoverage.dynamicCoverage || pathCoverage == PathCoverage.fullDynamicCoverage)
		{
			Gizmos.color = isPickable ? new Color(0, 1, 0, 0.5f) : new Color(1, 0, 0, 0.5f);
			Gizmos.DrawCube(transform.position, _gizmoScale);
		}
		else if(pathCoverage == PathCoverage.staticCoverage)
		{
			for (int y = 0; y < 3; y++)
			{
				for (int x = 0; x < 3; x++)
				{
					if (staticPathCoverage.AtPosition(x, y))
					{
						Gizmos.color = new Color(1, 0, 0, 0.5f);
					}
					else
					{
						Gizmos.color = new Color(1, 1, 1, 0.2f);
					}

					// Cells are spaced 2.5 apart around the object's x, so column 0 sits 2.5 to
					// its left; rows are centered on world y 0.
					Gizmos.DrawCube(new Vector3((x- 1) * 2.5f + transform.position.x, (y- 1) * 2.5f, transform.position.z), _gizmoScale);
				}
			}
		}
    }
}
