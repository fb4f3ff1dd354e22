/*
 * Keeps the cue-aiming state as a point on a circle around (x0, y0) and turns it into a position
 * and a unit shot direction. It also converts between the logic coordinates held in myVec and
 * scene coordinates, and tests whether a ball spot lies on the table and clear of other balls. The
 * rest is table-based sine and cosine, rough arctangents and double-precision vector helpers.
 * initPointInCircle must set r, x0, y0 and alpha before pointInCirle gives a meaningful point.
 * initlookup_cossin_table must fill the table before fastcos or fastsin read it.
 */
using UnityEngine;

namespace OfflineAssemblyCSharp
{
	public class vmath {
	  //declare and assign value to define variable of c# like C/C++

	  private const int MAX_CIRCLE_ANGLE = 512;
	  private const int HALF_MAX_CIRCLE_ANGLE = (MAX_CIRCLE_ANGLE / 2);
	  private const int QUARTER_MAX_CIRCLE_ANGLE = (MAX_CIRCLE_ANGLE / 4);
	  /// <summary>
	  /// One turn is 512 table steps, and because that is a power of two, masking with 511 wraps
	  /// any non-negative step into 0..511.
	  /// </summary>
	  private const int MASK_MAX_CIRCLE_ANGLE = (MAX_CIRCLE_ANGLE - 1);
	   
	  public static readonly double M_PI = 3.14159265358979;
	  public static readonly double M_PI_4 = M_PI / 4;
	  // end defined value, start declare global variable 

	  public static int n;
	  // number of part in circle

	  public static float x0,y0;
	  // center of circle

	  public static float alpha;
	  // angle cue ball in circle

	  public static float r;
	  // radius of circle 

	  public static float[] fast_cossin_table = new float[MAX_CIRCLE_ANGLE];
	  //table for fastcos and fastsin

	  public const float CAMERA_DISTANCE = 19.8f;
	  public const float TABLE_W=0.5334f;
	  public const float TABLE_H=1.0668f;
	  /// <summary>
	  /// Ball radius in logic units: 0.03429, half of a 0.06858 diameter. checkintable keeps ball
	  /// centres this far off the table edges.
	  /// </summary>
	  public const float D_OVER_2 = 3.429f /100;
	  /// <summary>
	  /// pointInCirle and dirShot write their results into these static vectors, whose z is kept at
	  /// 0 by initPointInCircle.
	  /// </summary>
	  public static Vector3 outVec = new Vector3();
	  public static Vector3 dirVec = new Vector3();


	  //ham dieu chinh huong vong tron
	  public static void setDirCue(float alphain)
	  {
	    alpha = alphain;
	  }

	  //ham khoi tao gia tri o dau game
	  public static void initPointInCircle(int nin, float rin, float x0in, float y0in, float alphain)
	  {
	    n = nin;
	    r = rin;
	    alpha = alphain;
	    x0 = x0in;
	    y0 = y0in;
	    outVec.z = 0;
	    dirVec.z = 0;
	  }

	  //tim vi tri cua cueball trong vong tron
	  public static Vector3 pointInCirle()
	  {
	    float a = alpha;
	    // alpha is in radians. alpha = 0 puts the point straight above the centre at (x0, y0 + r),
	    // and larger alpha turns it anticlockwise; for example alpha = π/2 gives (x0 − r, y0).
	    outVec.x = x0 - (float)(r*System.Math.Sin(a));
	    outVec.y = y0 + (float)(r*System.Math.Cos(a));
	    return outVec;
	  }
	  //tra ve huong cua cueball
	  public static Vector3 dirShot()
	  {
	    float a = alpha;
	    // Same direction as the step from the centre to the point pointInCirle returns, but of
	    // length 1; for alpha = 0 it is (0, 1).
	    dirVec.x = -(float)(1 * System.Math.Sin(a));
	    dirVec.y = (float)(1 * System.Math.Cos(a));

	    return dirVec;
	  }  

	  //tra ve mot gia tri dac trung cua p3 so voi doan thang p1p2
	  public static int checkapointwithaline (Vector3 p1, Vector3 p2, Vector3 p3)
	  {
	    // Sign of the 2D cross product of p1→p2 and p1→p3, with z ignored. It is 1 when p3 lies
	    // anticlockwise of the line through p1 and p2, −1 when clockwise and 0 when on it. For
	    // example p1 (0,0), p2 (1,0), p3 (0,1) gives 1.
	    int a = System.Math.Sign((p2.x - p1.x)*(p3.y-p1.y) - (p2.y-p1.y)*(p3.x-p1.x));
	    return a;
	  }

	  //ham do khoang cach giua 2 diem
	  public static float magnitude (Vector3 v1, Vector3 v2)
	  {
	            // Straight-line distance between the two points, including their z difference.
	            return (float) System.Math.Sqrt((v1.x-v2.x)*
	                                                                                                 (v1.x-v2.x)+
	                                                                                                 (v1.y-v2.y)*
	                                                                                                                                                                                                                                                                                                   (v1.y-v2.y)+
	                                                                                                 (v1.z-v2.z)*
	                                                                                                                                                                                                                                                                                                   (v1.z-v2.z));
	  }

	  //cho biet huong tu v2 sang v1
	  public static int getVecDir (Vector3 v1, Vector3 v2)
	  {
	    // Uses the signs of the x and y differences of v1 from v2. A zero difference counts as
	    // non-negative, so equal points give 4. For example v1 (0,0), v2 (1,1) gives 1.
	    if(v1.x-v2.x<0)
	    {
	      if (v1.y-v2.y<0)
	      {
	        return 1;//huong 1/4
	      }
	      else
	      {
	         return 2;//huong 2/4 phan tu dau tien
	      }
	    }
	    else
	    {
	      if (v1.y - v2.y < 0) 
	      {
	          return 3;//huong 3/4
	      }
	        else
	      {
	        return 4;//huong 4/4
	      }
	    }
	  }

	  //cho biet vi tri diem voi gia tri v1 la diem qua, v2 la diem bat dau. v3 la diem ket thuc
	  public static Vector3 getPointDirDes (Vector3 v1, Vector3 v2)
	  {
	    // Extends the line from v1 through v2 by twice its length past v2: v2 + 2·(v2 − v1). For
	    // example v1 (0,0,0), v2 (1,0,0) gives (3,0,0).
	    Vector3 v = new Vector3(((v2.x + 2 * (v2.x - v1.x))), ((v2.y + 2 * (v2.y - v1.y))), v2.z + 2 * (v2.z - v1.z));
	    return v;
	  }

	  //tra ve diem gia tri c3 cho w chieu vector input
	  public static Vector3 get3Dposfrom2D(Vector2 vecin)
	  {
	    // The screen point is placed CAMERA_DISTANCE in front of Camera.main, so the world point
	    // lies on the plane at that depth; a main camera must exist.
	    Vector3 vecout = new Vector3(vecin.x, vecin.y, CAMERA_DISTANCE);

	    vecout = Camera.main.ScreenToWorldPoint(vecout);
	    return vecout;

	  }

	  //doi tu he toa do logic sang he toa do game
	  public static Vector3 getTableCorFromCore(myVec vecin)
	  {
	    // Scales by 10 and shifts x by 1.25, and getCoreCorFromGame undoes exactly this. For
	    // example logic (0.1, −0.5, 0) becomes (2.25, −5, 0) and maps back again.
	    Vector3 vecout = new Vector3(10 * (float)vecin.x + 1.25f, 10 * (float)vecin.y, 10 * (float)vecin.z);
	    return vecout;
	  }

	  //doi tu he toa do game sang he toa do trong logic
	  public static myVec getCoreCorFromGame(Vector3 vecin)
	  {
	    myVec vecout = new myVec((double)((vecin.x - 1.25f) / 10), (double)(vecin.y / 10),(double)(vecin.z / 10));
	    return vecout;
	  }

	  //kiem tra xem co trong table
	  public static bool checkintable (myVec vecin)
	  {
	    // x must lie within ±(0.5334 − 0.03429) ≈ ±0.4991, and y between −1.0668 + 0.03429 ≈
	    // −1.0325 and −TABLE_H/2 = −0.5334.
	    if(vecin.x <= TABLE_W - D_OVER_2 && vecin.x >= -TABLE_W + D_OVER_2 && vecin.y <= -TABLE_H/2 && vecin.y >= -TABLE_H + D_OVER_2)
	    {
	      return true;
	    }
	    else
	    {
	      return false;
	    }
	  }

	  //kiem tra xem co trong table
	  public static bool checkingametable (Vector3 ourball,GameObject[] big)
	  {
	    bool a = true;
	    // Scene bounds: x from −3.7411 to 6.2411 and |y| ≤ 10.3251. A spot outside them is
	    // rejected before any ball is examined.
	    if (ourball.x <= (3.741100311279297f + 2.5f) && ourball.x >= (-3.741100311279297f) && ourball.y <= (10.32510f) && ourball.y >= (-10.32510f))
	    {
	        // Examines big[1] to big[15] and skips index 0, so big needs at least 16 entries. Only
	        // x and y are compared, and a centre nearer than 0.6858 (one ball diameter in scene
	        // units) marks the spot as taken.
	        for (int i = 1; i < 16; i++)
	          {
	            if(System.Math.Sqrt((ourball.x - big [i].transform.position.x) * (ourball.x - big [i].transform.position.x) + (ourball.y - big [i].transform.position.y) * (ourball.y - big [i].transform.position.y))<0.6858010292053223)
	              {
	              a=false;
	              break;
	              }
	          }
	      return a;
	    }
	    else
	    {
	      return false;
	    }

	  }

	  public static void initlookup_cossin_table()
	  {
	    // Entry i holds sin(i·2π/512), so 512 entries cover one full turn; entry 128 is sin(π/2) =
	    // 1.
	    for (long i = 0; i < MAX_CIRCLE_ANGLE; i++)
	    {
	      fast_cossin_table[i] = (float)System.Math.Sin(i * M_PI / HALF_MAX_CIRCLE_ANGLE);
	    }
	  }
	    
	  public static float fastcos(float n) 
	  {
	    // Converts radians to table steps (256 per π) and truncates toward zero, then reads the
	    // sine a quarter turn (128 steps) later. Because cosine is even, a negative step is
	    // mirrored: an angle near −π/2 gives i about −128 and reads entry 256, which is sin(π) =
	    // 0.
	    float f = (float)(n * HALF_MAX_CIRCLE_ANGLE / M_PI);
	    int i = (int)f;

	    if (i < 0) 
	    {
	      return fast_cossin_table[(-i + (QUARTER_MAX_CIRCLE_ANGLE)) & MASK_MAX_CIRCLE_ANGLE];
	    }
	    else 
	    {
	      return fast_cossin_table[(i + QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
	    }
	  }

	  public static float fastsin(float n) 
	  {
	    float f = (float)(n * HALF_MAX_CIRCLE_ANGLE / M_PI);
	    int i = (int)f;
	    
	    if (i < 0) 
	    {
	      // Sine is odd, so a negative step reads the entry that many steps back from a full turn.
	      // For i = −128 this is entry 384, sin(3π/2) = −1.
	      return fast_cossin_table[(-((-i) & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
	    }
	    else 
	    {
	      return fast_cossin_table[i & MASK_MAX_CIRCLE_ANGLE];
	    }
	  }

	  public static float fastatan (float x)
	  {
	    // A polynomial fit that is exact at x = 0 and gives ±π/4 at x = ±1, where the (|x| − 1)
	    // term vanishes.
	    return (float)(M_PI_4 * x - x * (System.Math.Abs(x)-1)*(0.2447+0.0663*System.Math.Abs(x)));
	  }

	  public static float fastatan2 (float y,float x)
	  {
	    float a1 = (float)(M_PI/4);
	    float a3 = 3*a1;
	    float abs_y = System.Math.Abs(y);
	    float tmp;
	    // Maps the angle to r in [−1, 1] and interpolates linearly. For x > 0 this gives π/4·(1 −
	    // r), so y = 0 yields 0 and x = |y| yields π/4. Otherwise it gives 3π/4 − π/4·r, so x = 0
	    // yields π/2 and x < 0 with y = 0 yields π. The sign of y then picks the lower half.
	    if(x>0)
	    {
	      float r = (x-abs_y)/(x+abs_y);
	      tmp = a1 - a1*r;
	    }
	    else
	    {
	      float r = (x+abs_y)/(abs_y - x);
	      tmp = a3 - a1*r;
	    }
	    return y<0?-tmp:tmp;
	  }

	  #region vector define
	  public static myVec vec_xyz (double x,double y,double z)
	  {
	    return new myVec{x=x,y=y,z=z};
	  }

	  public static double vec_abs (myVec v)
	  {
	    return System.Math.Sqrt(v.x*v.x+v.y*v.y+v.z*v.z);
	  }

	  public static myVec vec_unit (myVec v)
	  {
	    myVec r = new myVec();
	    double abs = vec_abs(v);
	    // A vector shorter than 1E-50 comes back as the zero vector instead of being divided by a
	    // near-zero length.
	    if(System.Math.Abs(abs)>1E-50)
	    {
	      r.x=v.x/abs;
	      r.y=v.y/abs;
	      r.z=v.z/abs;
	    }
	    else
	    {
	      r.x=0;
	      r.y=0;
	      r.z=0;
	    }
	    return r;
	  }

	  public static myVec vec_cross (myVec v1,myVec v2)
	  {
	    // Right-handed cross product, for example (1,0,0) × (0,1,0) = (0,0,1).
	    return new myVec {x=v1.y*v2.z-v2.y*v1.z,
	                      y=v1.z*v2.x-v2.z*v1.x,
	                      z=v1.x*v2.y-v2.x*v1.y};
	  }

	  public static myVec vec_ez()
	  {
	    return vec_xyz(0,0,1);
	  }

	  public static myVec vec_add(myVec v1,myVec v2)
	  {
	    return new myVec{
	      x=v1.x+v2.x,
	      y=v1.y+v2.y,
	      z=v1.z+v2.z};
	  }

	  public static myVec vec_scale(myVec v1,double scale)
	  {
	    return new myVec{
	      x=v1.x*scale,
	      y=v1.y*scale,
	      z=v1.z*scale};
	  }

	  public static double vec_abssq(myVec v)
	  {
	    return v.x*v.x+v.y*v.y+v.z*v.z;
	  }

	  public static myVec vec_diff (myVec v1,myVec v2)
	  {
	    return new myVec{
	      x=v1.x-v2.x,
	      y=v1.y-v2.y,
	      z=v1.z-v2.z};
	  }

	  public static myVec vec_proj(myVec v1,myVec v2)
	  {
	    double abssq = v2.x*v2.x+v2.y*v2.y+v2.z*v2.z;
	    if(abssq>0)
	    {
	      // Projects v1 onto v2 as (v1·v2 / |v2|²)·v2. When v2 is zero, v1 is returned unchanged,
	      // so vec_ncomp then yields zero.
	      return vec_scale(v2,vec_mul(v1,v2)/abssq);
	    }
	    else
	    {
	      return v1;
	    }
	  }

	  public static double vec_mul(myVec v1,myVec v2)
	  {
	    return (v1.x*v2.x+v1.y*v2.y+v1.z*v2.z);
	  }

	  //   void for new vector for new value v[nr]
	  public static void rot_ax(myVec ax,myVec []v,int nr,double phi)
	  {
	    myVec vleft,vup,vaxis;
	    myVec tmp=new myVec(),tmp2=new myVec(),tmp3=new myVec();

	    // Rotates the first nr vectors of v in place by phi radians, right-handed about the unit
	    // axis. phi = 0 or a zero axis leaves them untouched, and nr must not exceed v.Length.
	    if (phi!=0 && vec_abs(ax)>0)
	    {
	      vaxis = vec_unit(ax);

	      // Picks the coordinate axis on which vaxis has its smallest component, which is least
	      // parallel to vaxis; on ties the later check wins.
	      if (System.Math.Abs(vaxis.x) <= System.Math.Abs(vaxis.y) && System.Math.Abs(vaxis.x) <= System.Math.Abs(vaxis.z))
	      {
	        tmp3 = vec_xyz(1, 0, 0);//assign the least cooridinate value of unit vaxis
	      }
	      if (System.Math.Abs(vaxis.y) <= System.Math.Abs(vaxis.z) && System.Math.Abs(vaxis.y) <= System.Math.Abs(vaxis.x))
	      {
	        tmp3 = vec_xyz(0, 1, 0);
	      }
	      if (System.Math.Abs(vaxis.z) <= System.Math.Abs(vaxis.x) && System.Math.Abs(vaxis.z) <= System.Math.Abs(vaxis.y))
	      {
	        tmp3 = vec_xyz(0, 0, 1);
	      }

	      // Removes the vaxis part of that axis and normalises it, giving vleft perpendicular to
	      // vaxis. vup = vaxis × vleft then completes a right-handed frame (vleft, vup, vaxis).
	      vleft = vec_unit(vec_diff(tmp3, vec_scale(vaxis, vec_mul(tmp3, vaxis))));
	      vup = vec_cross(vaxis, vleft);
	      double s = System.Math.Sin(phi);
	      double c = System.Math.Cos(phi);
	        for (int i = 0; i < nr; i++ )
	      {
	        // Each vector is expressed in that frame, its (left, up) part is turned by phi, its
	        // axis part is kept, and it is mapped back to world coordinates.
	        tmp.x=vec_mul(v[i],vleft);
	        tmp.y=vec_mul(v[i],vup);
	        tmp.z=vec_mul(v[i],vaxis);
	        tmp2.x=tmp.x*c-tmp.y*s;
	        tmp2.y=tmp.y*c+tmp.x*s;
	        tmp2.z=tmp.z;
	        v[i].x=tmp2.x*vleft.x+tmp2.y*vup.x+tmp2.z*vaxis.x;
	        v[i].y=tmp2.x*vleft.y+tmp2.y*vup.y+tmp2.z*vaxis.y;
	        v[i].z=tmp2.x*vleft.z+tmp2.y*vup.z+tmp2.z*vaxis.z;
	      }
	    }
	  }
	  #endregion
	   
	  public static myVec vec_ncomp(myVec v1, myVec v2)
	  {
	    return vec_diff(v1, vec_proj(v1, v2));
	  }

	  public static double vec_ndist(myVec v, myVec v1, myVec v2)
	  {
	    // Distance from v to the infinite line through v1 and v2; v (0,1,0), v1 at the origin and
	    // v2 (1,0,0) give 1. When v1 equals v2 the result is 0.
	    return vec_abs(vec_ncomp(vec_diff(v, v1), vec_diff(v2, v1)));
	  }

	  public static myVec vec_null()
	  {
	    return vec_xyz(0,0,0);
	  }
	}
}
