/*
 * Runs three groups of CanvasPower effects. Each Spawn method moves every member of one list to
 * the given position and restarts it, so the whole group bursts outward from one point. The
 * matching Deactivate method hides every member of that list at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanvasPowerSpawner : MonoBehaviour
{
    public List<CanvasPower> imageSingleCashPrefab;
    public List<CanvasPower> facebookThumbPrefab;
    public List<CanvasPower> instagramLikePrefab;
    
    public void SpawnCash(Vector3 position)
    {
        // An empty list does nothing; every member starts from the same position but gets its own
        // random heading, force and spin from Set.
        foreach(CanvasPower imageSingleCash in imageSingleCashPrefab)
        {
            imageSingleCash.transform.position = position;
            imageSingleCash.Set();
        }
    }

    public void DeactivateCash()
    {
        foreach(CanvasPower imageSingleCash in imageSingleCashPrefab)
        {
            imageSingleCash.Deactivate();
        }
    }

    public void SpawnFacebookThumbs(Vector3 position)
    {
        foreach(CanvasPower facebookThumb in facebookThumbPrefab)
        {
            facebookThumb.transform.position = position;
            facebookThumb.Set();
        }
    }

    public void DeactivateFacebookThumbs()
    {
        foreach(CanvasPower facebookThumb in facebookThumbPrefab)
        {
            facebookThumb.Deactivate();
        }
    }

    public void SpawnInstagramLikes(Vector3 position)
    {
        foreach(CanvasPower instagramLike in instagramLikePrefab)
        {
            instagramLike.transform.position = position;
            instagramLike.Set();
        }
    }

    public void DeactivateInstagramLikes()
    {
        foreach(CanvasPower instagramLike in instagramLikePrefab)
        {
            instagramLike.Deactivate();
        }
    }
}
