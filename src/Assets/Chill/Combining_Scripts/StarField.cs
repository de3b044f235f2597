/*
 * Keeps a fixed grid of particles around the object's horizontal position and rebuilds it only
 * when the object moves into a new grid cell. DivScalePos snaps positions to cells of _gapScale
 * units, and the snapped cell is kept in _prevPosition. A repeating check every half second
 * compares cells, refills the particle array and pushes it into the particle system when the cell
 * changes.
 */
using System;
using UnityEngine;

[Serializable]
public class StarField : MonoBehaviour
{
    Vector3 _prevPosition;
    int _gapScale = 15;
    int _minY = 2;
    /// <summary>
    /// Sized for the cube layout: 20 x 10 x 20 grid points fill exactly 4000 entries.
    /// </summary>
    ParticleSystem.Particle[] _particleArray = new ParticleSystem.Particle[4000];

    public virtual void Start()
    {
        _prevPosition = DivScalePos(transform.position);
        renderer.material.renderQueue = 1;
        UpdateParticles();
        InvokeRepeating("CheckPosition", 0f, 0.5f);
    }

    public virtual void CheckPosition()
    {
        var _curPosition = DivScalePos(transform.position);
        if (_curPosition != _prevPosition)
        {
            _prevPosition = _curPosition;
            UpdateParticles();
            return;
        }
    }

    public virtual void UpdateParticles()
    {
        SetupParticleArray_Cube();
        particleSystem.SetParticles(_particleArray, _particleArray.Length);
    }

    public virtual void SetupParticleArray_Cube()
    {
        var currIdx = 0;
        var i = 0;
        var j = 0;
        var k = 0;
        // i and k run from -10 to 9 and j from _minY to _minY + 9. x and z are offset by the
        // snapped cell so the grid follows the object, while height stays fixed. Example: cell x 2
        // and i -10 give 15 * (-8) + 0.5 = -119.5.
        for(i=(0-20/2);i<(20/2);i++){
            for(j=(0+_minY);j<(_minY+10);j++){
                for(k=(0-20/2);k<(20/2);k++){
                    _particleArray[currIdx].position=new Vector3(_gapScale * (i + _prevPosition.x) + 0.5f, _gapScale * j, _gapScale * (k + _prevPosition.z) + 0.5f);
                    _particleArray[currIdx].color = Color.white;
                    _particleArray[currIdx].size = 1.0f;
                    currIdx++;
                }
            }
        }
    }

    public virtual void SetupParticleArray_SiliconLattice()
    {
        var currIdx = 0;
        var i = 0;
        var j = 0;
        var k = 0;
        for(i=(0-20/2);i<(20/2);i++){
            for(j=2;j<10;j++){
                for(k=(0-20/2);k<(20/2);k++){
                    // Keeps only points where i, j and k share parity and their sum mod 4 is 0 or
                    // 1; the rest get a negative lifetime. j stops at 9, so this layout writes
                    // 3200 entries.
                    if(!((i%2==j%2)&&(j%2==k%2)&&(((i+j+k)%4==0)||((i+j+k)%4==1)))){
                        _particleArray[currIdx].lifetime=-1.0f;
                    }
                    _particleArray[currIdx].position=new Vector3(_gapScale * (i + _prevPosition.x) + 0.5f, _gapScale * j, _gapScale * (k + _prevPosition.z) + 0.5f);
                    _particleArray[currIdx].color = Color.white;
                    _particleArray[currIdx].size = 1.0f;
                    currIdx++;
                }
            }
        }
    }

    public virtual Vector3 DivScalePos(Vector3 pos)
    {
        // Rounds each axis to the nearest cell index; e.g. x = 37 gives 37 / 15 = 2.47, so cell 2.
        return new Vector3(Mathf.Round(pos.x / _gapScale), Mathf.Round(pos.y / _gapScale), Mathf.Round(pos.z / _gapScale));
    }
}
