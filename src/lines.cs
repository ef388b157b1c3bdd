/*
 * Lets the player draw physical lines while holding the right mouse button. Each physics step
 * converts the cursor to world space. drawLine grows a line object spawned from the "line"
 * resource, adding points at least 0.5 units apart and stopping short of colliders in
 * what_is_coll. endOfDraw closes the stroke once the button is up. Each added segment's length is
 * taken from ink, which OnGUI clamps to 0–100 and shows as a bar.
 */
using System.Collections.Generic;
using UnityEngine;

public class lines : MonoBehaviour {

  public ParticleSystem particle;
  public RectTransform ink_bar;
  public bool allow_draw = true;
  public float ink = 100f;
  public LayerMask what_is_coll;

  //* -------------------------------------------------
  private Vector3 mousePos;
  private Vector3 mousePosOld;
  private GameObject new_line;
  private LineRenderer lineRen;
  private EdgeCollider2D edgeCol;
  private List<Vector2> colPoints;
  private List<Vector3> linePoints;
  private Camera cam;
  private int i;
  private float dist;
  private bool created;
  private AudioSource pen_sound;
  private bool allow_point;

  //* -------------------------------------------------
  void Awake () {
    particle.Stop();
    cam = GetComponent<Camera>();
    colPoints = new List<Vector2>();
    pen_sound = GetComponent<AudioSource>();
  }

  //* -------------------------------------------------
  void FixedUpdate () {
    mousePos = cam.ScreenToWorldPoint(Input.mousePosition); mousePos.z = 1f;
    dist = Vector2.Distance(mousePos, mousePosOld);

    if (ink > 0 && allow_draw) {
      if (Input.GetMouseButton(1)) {
        drawLine();
        particle.transform.position = particle.transform.InverseTransformVector(mousePos);
        particle.Play();
        pen_sound.mute = false;
      }
      if (Input.GetMouseButtonUp(1)) {
        endOfDraw();
      }
    } else {
      created = false;
    }
    // This runs on every step the button is up, so the stroke is closed and the effects are
    // stopped regardless of the ink and allow_draw checks above.
    if (!Input.GetMouseButton(1)) {
        endOfDraw();
    }
  }

  //* -------------------------------------------------
  void createLine () {}

  //* -------------------------------------------------
  void drawLine () {
    // Anchoring mousePosOld here makes dist 0 below. As a result, the first point is stored only
    // once the cursor has moved more than 0.5 units from where the stroke began.
    if (!created) {
      i = 0;
      colPoints = new List<Vector2>();
      linePoints = new List<Vector3>();
      new_line = Instantiate(Resources.Load("line"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
      lineRen = new_line.GetComponent<LineRenderer>();
      edgeCol = new_line.GetComponent<EdgeCollider2D>();
      mousePosOld = mousePos;
      created = true;
    }
    if (dist > 0.3f && ink > 0) {
      // On a hit, the point is pulled 0.1 units back from the first hit along the stroke
      // direction, so the line stops before the collider.
      RaycastHit2D[] hit = Physics2D.LinecastAll(new Vector2(mousePosOld.x, mousePosOld.y),
      new Vector2(mousePos.x, mousePos.y), what_is_coll);
      if (hit.Length > 0) {
        Vector2 hitPoint = hit[0].point - ((Vector2)(mousePos - mousePosOld)).normalized * 0.1f;
        mousePos = new Vector3(hitPoint.x, hitPoint.y, 1f);
      }

      dist = Vector2.Distance(mousePos, mousePosOld);
      // Example: starting at (0,0) and reaching (0.6,0) stores one point and spends no ink. At
      // (1.2,0) a second point is stored, ink drops by 0.6, and both the collider and the renderer
      // are filled.
      if (dist > 0.5f) {
        lineRen.positionCount = i + 1;
        colPoints.Add(mousePos);
        linePoints.Add(mousePos);
        i++;
        if (colPoints.Count > 1) {
          ink -= dist;
          edgeCol.points = colPoints.ToArray();
          lineRen.SetPositions(linePoints.ToArray ());
        }
        mousePosOld = mousePos;
      }

    }
  }

  //* -------------------------------------------------
  void endOfDraw() {
    created = false;
    // A stroke with fewer than two points has no segment, so its object is removed.
    if (i < 2) {
      Destroy(new_line);
    }
    particle.Stop();
    pen_sound.mute = true;
  }

  void OnGUI() {
    ink = Mathf.Clamp(ink, 0f, 100f);
    if (ink > 0f) {
      ink_bar.sizeDelta = new Vector2(ink * 3,
      ink_bar.sizeDelta.y);
    } else ink_bar.sizeDelta = Vector2.zero;
  }
}
