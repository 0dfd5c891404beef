/*
 * Lets the user draw on a UI board with the mouse. Each press over the board starts a new UI
 * object: line segments, an image-based shape or a circle. The object is resized as the pointer
 * moves and fixed on release. Update drives everything, sharing with the helpers the click point,
 * the current point, the active mode id and the IsDrawing flag. Colour and thickness are read from
 * the picker and size handlers when a shape starts. Finished shapes go into AllShapesList and
 * receive a Button, so in erase mode a click on one removes it, and the delete methods take from
 * the list's end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using System.Linq;

public class DrawShape : MonoBehaviour
{
    private Camera cam;
    public GameObject DrawBoard;
    public MouseOverDetector _MouseOverDetector;
    /// <summary>
    /// Every top-level drawn object in creation order. A free-draw stroke appears once, as its
    /// parent, not once per segment.
    /// </summary>
    public List<GameObject> AllShapesList;
    public PickerHandler _PickerHandler;
    private Color CurActiveColor;
    private UILineRenderer Currnt_lineRenderer_pointer;
    private UICircle Currnt_Circle_pointer;
    private Image Currnt_Shape_pointer_image;
    private RectTransform Currnt_Shape_pointer_RectTransorm;

    /// <summary>
    /// Incremented on every press over the board, starting from -1 so the first object is numbered
    /// 0; used in object names and as the sibling index argument.
    /// </summary>
    private int CurrentShapeSorting;

    /// <summary>
    /// World-space click point (z zeroed), used as each new object's transform position.
    /// </summary>
    private Vector3 start = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Screen-space click point from Input.mousePosition; line points and shape placement use these
    /// screen values.
    /// </summary>
    private Vector3 start_Local = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// World and screen points of the pointer's current or release position, refreshed by
    /// SetOnRealeasPoint.
    /// </summary>
    private Vector3 end = new Vector3(50f, 50f, 0f);
    private Vector3 end_Local = new Vector3(50f, 50f, 0f);
    private float duration = 50f;

    private GameObject NewShape;
    private GameObject FreeDrawNewParentShape;

    private bool IsDrawing;
    public int DrawModID;
    public ToggleGroup ShapesToggleGroup;
    public int outLineThikns = 3;
    public float AlphaDegree = 10;
    public SizeHandeler _SizeHandeler;
    public SizeHandeler _AlphaHandeler;
    /// <summary>
    /// Indexed by the mode id for modes above 4, so it needs an entry at every such index that is
    /// drawn.
    /// </summary>
    public Sprite[] ShapesSprite;
    /// <summary>
    /// Mode names indexed by DrawModID; they prefix each new object's name.
    /// </summary>
    private string[] ShapesNames;

    /// <summary>
    /// Mask sizing constants. The outer size is also the threshold below which a scaled mask is
    /// hidden.
    /// </summary>
    private float MaskOutterSize = 2000f;
    private float MaskInnerSize = 50f;

    /// <summary>
    /// Derived once in Start from the two mask sizes: 975 and 40 with the defaults.
    /// </summary>
    private float MaskInnerOutOriginalDistance;
    private float MaskInnerOutOriginalPercentage;

    /// <summary>
    /// Size computed on the last end update. The mask branch of SetShape_XY reads it, so it must be
    /// refreshed before positioning.
    /// </summary>
    private float TemporaryShapeWidth;
    private float TemporaryShapeHight;

    private bool CanDelete;

    // Use this for initialization
    void Start()
    {   
        CanDelete = false;
        // Order matches the mode ids passed to SetActiveDrawMod, so index 0 is free draw, 12 the
        // mask and 13 the erase mode that other methods test for.
        ShapesNames = new string[]
        { "FreeDraw" , "Line", "Rectangle", "Square", "Circle", "Oval", "Triangel", "Pentagon", "Hexagon", "Star", "Heart", "Diamond", "Mask", "Erase", "Arrow", "Crescent"};

        cam=Camera.main;
        CurrentShapeSorting = -1;
        IsDrawing = false;
        cluculateMaskPorp();
    }

    private void cluculateMaskPorp()
    {
        // With 2000 and 50: distance = 1000 − 25 = 975, percentage = 2000 / 50 = 40.
        MaskInnerOutOriginalDistance = (MaskOutterSize/2) - (MaskInnerSize/2) ;
        MaskInnerOutOriginalPercentage = (MaskOutterSize / MaskInnerSize);
    }

    /// <summary>
    /// Takes a mode index into ShapesNames. With id 13 no new shapes are started and clicking a
    /// shape deletes it.
    /// </summary>
    public void SetActiveDrawMod(int id)
    {
        DrawModID = id;

        if (DrawModID == 13)
        {
            CanDelete = true;
        }
        else
        {
            CanDelete = false;
        }
        Debug.Log($"Change current draw mod: {id}");
    }

    // Update is called once per frame
    void Update()
    {
        // A press only counts when the board reports the pointer over it and no shape is in
        // progress.
        if (Input.GetMouseButtonDown(0) && !IsDrawing)
        {
            if(_MouseOverDetector.isOver)
            {
                CurrentShapeSorting++;
                // Non-free-draw modes wait briefly, so a click released within 0.1 s creates no
                // shape.
                if (DrawModID != 0)
                {
                    StartCoroutine(WaiteBeforStartDrwaing());
                }
                else
                {
                    // Free draw makes an invisible parent for the whole stroke, then its first
                    // segment.
                    SetOnClickPoint();
                    CreateNewFreeDrawParentShape(ShapesNames[DrawModID]);
                    StartNew_Drawing_Shape();
                }
                Debug.Log("Pressed left click.");
            }
            
        } 
        // Only horizontal pointer movement (the Mouse X axis) triggers an update. In free draw the
        // current segment is ended at the pointer and a new one starts from that same point, so a
        // stroke becomes a chain of two-point lines.
        if (Input.GetAxis("Mouse X") != 0 && IsDrawing)
        {
            ChangeEndOfDraw();
            if (DrawModID == 0)
            {
                SetOnClickPoint();
                StartNew_Drawing_Shape();
            }
            Debug.Log("Mouse moved");
        }
        // Release ends the shape: this last end update fixes its size or end point, and nothing
        // changes it afterwards.
        if (Input.GetMouseButtonUp(0) && IsDrawing)
        {
            IsDrawing = false;
            ChangeEndOfDraw();
        }
    }

    /// <summary>
    /// Refreshes the picker, then sets alpha from the alpha handler: a handler value of 7 gives
    /// alpha 0.7.
    /// </summary>
    private void UpdateColor()
    {
        _PickerHandler.UpdateCurrentColor();
        UpdateAlphaDegree();
        CurActiveColor = _PickerHandler.CurrentActiveColor;
        CurActiveColor.a = AlphaDegree;
        Debug.Log($"CurActiveColor R: {CurActiveColor.r} AlphaDegree: {AlphaDegree}");
    }

    private void UpdateOutLineThikns()
    {
        _SizeHandeler.UpdateValue();
        outLineThikns = _SizeHandeler.CurrentSize;
        Debug.Log($"outLineThikns: {outLineThikns}");
        
        
    }
    private void UpdateAlphaDegree()
    {
        _AlphaHandeler.UpdateValue();
        // CurrentSize is the handler's scrollbar value times 10, truncated, so this gives 0 to 1
        // in steps of 0.1.
        AlphaDegree = _AlphaHandeler.CurrentSize/10f;
    }



    private void SetOnClickPoint()
    {
        start = new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x,
                            cam.ScreenToWorldPoint(Input.mousePosition).y, 0);

        start_Local = Input.mousePosition;

        Debug.Log($"Click.x: {start.x} _ Click.y:{start.y}");
    }

    private void SetOnRealeasPoint()
    {
        end = new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x,
                            cam.ScreenToWorldPoint(Input.mousePosition).y, 0);
        end_Local = Input.mousePosition;
        Debug.Log($"MouseRelease.x: {end.x} _ MouseRelease.y:{end.y}");

    }

    /// <summary>
    /// Runs as a coroutine so Update keeps running during the 0.1 s wait; the click point is taken
    /// at press time, not after the wait.
    /// </summary>
    private IEnumerator WaiteBeforStartDrwaing()
    {
        SetOnClickPoint();
        yield return new WaitForSeconds(0.1F);
        if (Input.GetMouseButton(0))
            StartNew_Drawing_Shape();
    }


    /// <summary>
    /// Creates and initialises the object for the current mode, only if the board reports the
    /// pointer over it and the mode is not 13. The pointer is recorded as the end point first, so
    /// the object starts with zero length or size.
    /// </summary>
    private void StartNew_Drawing_Shape()
    {
        if (DrawBoard.GetComponent<MouseOverDetector>().isOver && DrawModID != 13)
        {
            IsDrawing = true;

            SetOnRealeasPoint();
            UpdateColor();
            createNewShape(ShapesNames[DrawModID]);

            // Modes 0 and 1: the line renderer reference is set before ChangeEndOfDraw, which
            // writes its two points.
            if (DrawModID == 1 || DrawModID == 0)
            {
                NewShape.AddComponent<UILineRenderer>();
                Currnt_lineRenderer_pointer = NewShape.GetComponent<UILineRenderer>();
                ChangeEndOfDraw();
                Currnt_lineRenderer_pointer.color = CurActiveColor;
                UpdateOutLineThikns();
                Currnt_lineRenderer_pointer.LineThickness = outLineThikns;
                NewShape.transform.SetSiblingIndex(-CurrentShapeSorting);
                Currnt_lineRenderer_pointer.transform.SetSiblingIndex(-CurrentShapeSorting);

            }
            else if (DrawModID == 2 || DrawModID == 3 || DrawModID > 4)
            {
                // Image shapes: modes 2, 3 and 5 or above, including the mask (12). Only modes
                // above 4 take a sprite; rectangle and square keep a plain image.
                NewShape.transform.position = new Vector3(0,0,0);
                NewShape.transform.localPosition = new Vector3(0,0,0);
                NewShape.AddComponent<Image>();
                Currnt_Shape_pointer_image = NewShape.GetComponent<Image>();
                if (DrawModID > 4)
                {
                    Currnt_Shape_pointer_image.sprite = ShapesSprite[DrawModID];
                }
                Currnt_Shape_pointer_RectTransorm = NewShape.GetComponent<RectTransform>();
                // Anchors and pivot at top-left, so the position SetShape_XY sets is the top-left
                // corner and the size extends right and down from it.
                Currnt_Shape_pointer_RectTransorm.anchorMin = new Vector2(0f,1f);
                Currnt_Shape_pointer_RectTransorm.anchorMax = new Vector2(0f, 1f);
                Currnt_Shape_pointer_RectTransorm.pivot = new Vector2(0f,1f);
                SetShape_XY();
                Currnt_Shape_pointer_image.color = CurActiveColor;
            }
            else if (DrawModID == 4)
            {
                // Mode 4: the RectTransform reference is taken before ChangeEndOfDraw because
                // UpdateShapeWidthHight resizes through it.
                NewShape.AddComponent<UICircle>();
                Currnt_Circle_pointer = NewShape.GetComponent<UICircle>();
                Currnt_Shape_pointer_RectTransorm = NewShape.GetComponent<RectTransform>();
                ChangeEndOfDraw();
                Currnt_Circle_pointer.color = CurActiveColor;
                UpdateOutLineThikns();
                NewShape.transform.SetSiblingIndex(-CurrentShapeSorting);
                Currnt_Circle_pointer.transform.SetSiblingIndex(-CurrentShapeSorting);
            }
            

            // Free-draw segments get no Button and no list entry; the stroke's parent has both, so
            // erasing removes the whole stroke.
            if (DrawModID != 0)
            {
                AllShapesList.Add(NewShape);
                Button Curr_Button = NewShape.AddComponent<Button>();
                // The lambda captures the button so it deletes its own object, but
                // TryToDeleteShape only acts in erase mode.
                Curr_Button.onClick.AddListener(() => { TryToDeleteShape(Curr_Button.gameObject); });
                Debug.Log("Done Adding");
            }
            else
            {
                
                Debug.Log("Done Adding");
            }
            
            
        }
    }
    #region line
    /// <summary>
    /// Empties the current line's points before ChangeEndOfDraw assigns new ones.
    /// </summary>
    public void Line_ClearPoints()
    {
        Currnt_lineRenderer_pointer.Points = new Vector2[0];
    }
    #endregion

    #region shape
    /// <summary>
    /// Puts the current shape's top-left corner at the click point; for the mask it offsets by 975
    /// times size / 2000. Example: a 30 px wide drag gives mask width 1200 and factor 0.6, so x =
    /// click x − 585, which is half of 1200 minus half of 30. The y offset is added instead,
    /// because screen y grows upward.
    /// </summary>
    private void SetShape_XY()
    {
        if (DrawModID == 12)
        {
            float widthPercentage = (TemporaryShapeWidth / MaskOutterSize);
            float heightPercentage = (TemporaryShapeHight / MaskOutterSize);

            Debug.Log($"$$$$$$$$$$$$ {TemporaryShapeWidth} -  {widthPercentage} - {TemporaryShapeHight} - {heightPercentage}");

            float posX = (start_Local.x - (MaskInnerOutOriginalDistance * widthPercentage));
            float posY = (start_Local.y + (MaskInnerOutOriginalDistance * heightPercentage));
            Currnt_Shape_pointer_RectTransorm.position = new Vector3(posX, posY);
        }
        else
        {
            Currnt_Shape_pointer_RectTransorm.position = start_Local;
        }
        
    }

    /// <summary>
    /// Derives the shape size from the drag. Width and height are absolute and truncated to whole
    /// pixels; the height expression reduces to |end y − start y|. Square copies width into height,
    /// and the mask multiplies both by 40, so a 30 × 20 drag becomes 1200 × 800.
    /// </summary>
    private void UpdateShapeWidthHight()
    {
        
        TemporaryShapeWidth = Mathf.Abs((int)(end_Local.x - start_Local.x));
        TemporaryShapeHight = Mathf.Abs((int)(Screen.height - start_Local.y - (Screen.height - end_Local.y)));
        if (DrawModID == 3)
        {
            TemporaryShapeHight = TemporaryShapeWidth;
        }
        else if (DrawModID == 12)
        {
            TemporaryShapeWidth = MaskInnerOutOriginalPercentage * TemporaryShapeWidth;
            TemporaryShapeHight = MaskInnerOutOriginalPercentage * TemporaryShapeHight;

            // A mask stays fully transparent until both scaled sides reach 2000, that is a drag of
            // at least 50 px each way; 1200 × 800 stays hidden.
            if (TemporaryShapeWidth < MaskOutterSize || TemporaryShapeHight < MaskOutterSize)
            {
                Currnt_Shape_pointer_image.color = new Color(0, 0, 0, 0);
            }
            else
            {
                Currnt_Shape_pointer_image.color = CurActiveColor;
            }
            

            
        }
        Currnt_Shape_pointer_RectTransorm.sizeDelta = new Vector2(TemporaryShapeWidth, TemporaryShapeHight);
    }
    #endregion
    /// <summary>
    /// Moves the end point to the pointer and reshapes the current object. Lines get exactly two
    /// screen-space points, start and end. Other modes recompute size before position, because the
    /// mask position uses the new size.
    /// </summary>
    private void ChangeEndOfDraw()
    {
        SetOnRealeasPoint();

        if (DrawModID == 1 || DrawModID == 0)
        {
            try
            {
                Line_ClearPoints();
            }
            catch (System.Exception) { }
            Currnt_lineRenderer_pointer.Points = new Vector2[2];
            Currnt_lineRenderer_pointer.Points[0] = start_Local;
            Currnt_lineRenderer_pointer.Points[1] = end_Local;
            
        }
        else if (DrawModID > 1)
        {
            UpdateShapeWidthHight();
            SetShape_XY();
        }
    }





    /// <summary>
    /// Creates the stroke's parent under the board at the world click point. It is listed and given
    /// a Button so the whole stroke can be erased; its Image is fully transparent.
    /// </summary>
    private void CreateNewFreeDrawParentShape(string name)
    {   
        FreeDrawNewParentShape = new GameObject(name + " @ " + CurrentShapeSorting);
        FreeDrawNewParentShape.transform.parent = DrawBoard.transform;
        FreeDrawNewParentShape.transform.position = start;
        AllShapesList.Add(FreeDrawNewParentShape);
        FreeDrawNewParentShape.AddComponent<CanvasRenderer>();
        FreeDrawNewParentShape.AddComponent<Image>();
        FreeDrawNewParentShape.GetComponent<Image>().color = new Color(0, 0, 0, 0);

        Button Curr_Button = FreeDrawNewParentShape.AddComponent<Button>();
        Curr_Button.onClick.AddListener(() => { TryToDeleteShape(Curr_Button.gameObject); });
    }

    /// <summary>
    /// Creates a bare UI object named after the mode and press count, such as "Line @ 4". It is
    /// parented to the board or, in free draw, to the current stroke parent, and placed at the
    /// world click point.
    /// </summary>
    private void createNewShape(string name)
    {
        NewShape = new GameObject(name + " @ " + CurrentShapeSorting);

        NewShape.AddComponent<CanvasRenderer>();

        if (DrawModID == 0)
        {
            NewShape.transform.parent = FreeDrawNewParentShape.transform;
        }
        else
        {
            NewShape.transform.parent = DrawBoard.transform;
        }
        NewShape.transform.position = start;
    }

    /// <summary>
    /// Deletes the most recently added entry; does nothing if the list is empty or a shape is being
    /// drawn.
    /// </summary>
    public void DeleteLastShape()
    {
        if (AllShapesList.Count > 0)
        {
            DeleteShape(AllShapesList.Last<GameObject>());
        }

    }
    public void DeleteAllShapes()
    {
        // The IsDrawing test keeps the loop from spinning, since DeleteShape removes nothing while
        // drawing.
        while (AllShapesList.Count > 0 && !IsDrawing)
        {
            DeleteShape(AllShapesList.Last<GameObject>());
        }

    }

    /// <summary>
    /// Button callback for drawn objects; deletes only in erase mode (13) with no shape in
    /// progress.
    /// </summary>
    public void TryToDeleteShape(GameObject GO_Shape)
    {
        if (!IsDrawing && DrawModID == 13)
        {
            Debug.Log($"XXXXXXXXXXXXXXXXXXX Delete from TryToDeleteShape and IsDrawing: { IsDrawing} DrawModID= {DrawModID}");
            DeleteShape(GO_Shape);
        }
    }
    /// <summary>
    /// Removes the object from the list and destroys it; Unity's Destroy also removes its children,
    /// such as free-draw segments.
    /// </summary>
    public void DeleteShape(GameObject GO_Shape)
    {
        if (!IsDrawing)
        {
            Debug.Log($"XXXXXXXXXXXXXXXXXXX Delete from DeleteShape and IsDrawing: { IsDrawing} DrawModID= {DrawModID}");
            AllShapesList.Remove(GO_Shape);
            Destroy(GO_Shape);
        }
        
    }

}
