/*
 * Drives the first player from joystick one. The overrides move the player on the Horizontal and
 * Vertical axes unless a side check blocks that way, aim the bow from the Bow axes, and fire or
 * shield on buttons 5 and 4. The aim is kept in bowAngle, which Shoot reads to place arrows.
 * Trigger contacts run the flag loop: Zone2 takes Flag2 and Zone1 returns it for a point, while
 * contact with the other player and the power-ups act through the same handler.
 */
using UnityEngine;

public class PlayerOneController : PlayerController {

    /// <summary>
    /// The x and y steps are tested separately, so diagonal input moves on both axes. Each step
    /// scales with the stick value: axis 0.5 over a 0.02 s frame at speed 3 moves 0.03 units.
    /// </summary>
    protected override void Movement()
    {
        // Carrying the flag slows the player to 80% of speed, so with speed 3 the cap is 2.4 units
        // per second.
        float maxSpeed = speed;

        if (hasFlag)
        {
            maxSpeed = speed * .8f;
        }

        // Input inside plus or minus controllerAxisThreshold moves nothing. rightCheck blocks only
        // positive x steps, and leftCheck only negative ones.
        if (!rightCheck && Input.GetAxis("Horizontal") > controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x + maxSpeed * Input.GetAxis("Horizontal") * Time.deltaTime, transform.position.y, transform.position.z);
        } else if (!leftCheck && Input.GetAxis("Horizontal") < -controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x + maxSpeed * Input.GetAxis("Horizontal") * Time.deltaTime, transform.position.y, transform.position.z);
        }

        if (!upCheck && Input.GetAxis("Vertical") > controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + maxSpeed * Input.GetAxis("Vertical") * Time.deltaTime, transform.position.z);
        }
        else if (!downCheck && Input.GetAxis("Vertical") < -controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + maxSpeed * Input.GetAxis("Vertical") * Time.deltaTime, transform.position.z);
        }
    }

    /// <summary>
    /// Turns the aim stick into degrees from -90 to 270. With the stick centred, every branch
    /// leaves the previous angle in place.
    /// </summary>
    protected override void SetBowAngle()
    {
        float horizontal = Input.GetAxis("BowHorizontal");
        float vertical = Input.GetAxis("BowVertical");

        float bowAngle = this.bowAngle;

        if (horizontal == 0)
        {
            if (0 < vertical)
            {
                bowAngle = 90.0f;
            }
            else if (0 > vertical)
            {
                bowAngle = -90.0f;
            }
        }
        else
        {
            // Atan covers only -90 to 90 degrees, and the left half-plane is corrected below:
            // stick (-1, 1) gives atan(-1) = -45, plus 180 = 135.
            bowAngle = (Mathf.Atan(vertical / horizontal) * 180.0f / Mathf.PI);
        }

        if (horizontal < 0)
        {
            bowAngle += 180.0f;
        }

        bow.transform.eulerAngles = new Vector3(0, 0, bowAngle);
        this.bowAngle = bowAngle;
    }

    protected override void Shoot()
    {
        // While shooting is blocked, green and alpha each rise by the frame time and stop at 1.
        // The bow fades from the clear magenta set at firing back to opaque white in about one
        // second, whatever shootingCooldown is.
        if (!canShoot)
        {
            float green = bow.GetComponent<SpriteRenderer>().color.g;
            float alpha = bow.GetComponent<SpriteRenderer>().color.a;
            green += Time.deltaTime;
            if(green > 1)
            {
                green = 1;
            }
            alpha += Time.deltaTime;
            if(alpha > 1)
            {
                alpha = 1;
            }
            bow.GetComponent<SpriteRenderer>().color = new Color(1, green, 1, alpha);
        }
        if (!isDead)
        {
            if (canShoot && Input.GetKeyDown(KeyCode.Joystick1Button5))
            {

                // The offset and the velocity both point along (-sin a, cos a), the bow angle
                // turned 90 degrees counter-clockwise, so the arrow starts arrowDistanceMult units
                // ahead on its own path. Bow angle 270 gives (1, 0).
                clone = Instantiate(arrow, transform.position - new Vector3(Mathf.Cos((bowAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, Mathf.Sin((bowAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, 0), Quaternion.identity) as GameObject;
                clone.transform.eulerAngles = new Vector3(0, 0, bowAngle);
                clone.rigidbody2D.velocity = new Vector3((arrowSpeed * Mathf.Cos((bowAngle + 90) * Mathf.Deg2Rad)), arrowSpeed * Mathf.Sin((bowAngle + 90) * Mathf.Deg2Rad), 0);
                canShoot = false;
                // Invoke calls AllowShooting by name, so that exact method name must exist on this
                // component.
                Invoke("AllowShooting", shootingCooldown);
                bow.GetComponent<SpriteRenderer>().color = new Color(1, 0, 1, 0);
                Instantiate(shootFX, BoardController.CamPos, Quaternion.identity);
                // One charge adds arrows at plus and minus 10 degrees. Each press uses one charge,
                // so a PowerUp_Attack pickup gives two triple volleys.
                if (tripleShot > 0)
                {
                    float newAngle = bowAngle + 10;
                    clone = Instantiate(arrow, transform.position - new Vector3(Mathf.Cos((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, Mathf.Sin((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, 0), Quaternion.identity) as GameObject;
                    clone.transform.eulerAngles = new Vector3(0, 0, newAngle);
                    clone.rigidbody2D.velocity = new Vector3((arrowSpeed * Mathf.Cos((newAngle + 90) * Mathf.Deg2Rad)), arrowSpeed * Mathf.Sin((newAngle + 90) * Mathf.Deg2Rad), 0);

                    newAngle = bowAngle - 10;
                    clone = Instantiate(arrow, transform.position - new Vector3(Mathf.Cos((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, Mathf.Sin((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, 0), Quaternion.identity) as GameObject;
                    clone.transform.eulerAngles = new Vector3(0, 0, newAngle);
                    clone.rigidbody2D.velocity = new Vector3((arrowSpeed * Mathf.Cos((newAngle + 90) * Mathf.Deg2Rad)), arrowSpeed * Mathf.Sin((newAngle + 90) * Mathf.Deg2Rad), 0);
                    tripleShot--;
                }

            }
        }
    }

    protected override void Spawn()
    {
        isDead = false;
        // With int bounds, Random.Range leaves out the maximum, so randy is 0 to 5 and every
        // branch can occur. None of the spots is at y = 0.
        int randy = UnityEngine.Random.Range(0, 6);
        if(randy == 0)
        {
            transform.position = new Vector3(-7, 2, 0);
        } else if(randy == 1)
        {
            transform.position = new Vector3(-7, 1.5f, 0);
        }
        else if (randy == 2)
        {
            transform.position = new Vector3(-7, 1, 0);
        }
        else if (randy == 3)
        {
            transform.position = new Vector3(-7, -1, 0);
        }
        else if (randy == 4)
        {
            transform.position = new Vector3(-7, -1.5f, 0);
        }
        else if (randy == 5)
        {
            transform.position = new Vector3(-7, -2, 0);
        }
        // Aims arrows toward positive x, away from the x = -7 spawn column.
        bowAngle = 270;
        spawnImmunity = true;
        Invoke("RemoveSpawnImmunity", 1);
        RenderImmunity(true);
    }

    protected override void Shield()
    {
        // GetKeyDown is true only on the press frame, so holding button 4 starts one shield.
        // RemoveImmunity follows after shieldTimer, and AllowShield after shieldCooldown.
        if (Input.GetKeyDown(KeyCode.Joystick1Button4) && canShield)
        {
            isImmune = true;
            Invoke("RemoveImmunity", shieldTimer);
            canShield = false;
            Invoke("AllowShield", shieldCooldown);
            RenderImmunity(true);
        }
    }

    /// <summary>
    /// Marks the carrier with a tinted child circle at 0.6 scale. It then parks the Flag2 object at
    /// (100, 100) instead of destroying it, so DropFlag can move the same object back.
    /// </summary>
    private void GrabFlag()
    {
        hasFlag = true;
        clone = Instantiate(circle, transform.position, Quaternion.identity) as GameObject;
		clone.transform.parent = transform;
        clone.transform.localScale = new Vector3(.6f, .6f, 1);
        clone.GetComponent<SpriteRenderer>().color = new Color(.3f, 1, 1);
        // FindGameObjectWithTag returns null when no object has the tag, so a Flag2 object must
        // exist or the next line throws.
        GameObject flag = GameObject.FindGameObjectWithTag("Flag2");
        flag.transform.position = new Vector3(100, 100, 0);

    }

    protected override void DropFlag()
    {
        hasFlag = false;

        // Destroy takes effect at the end of the frame, so removing Circle children inside this
        // loop leaves the iterated set unchanged.
        foreach(Transform t in transform)
        {
            if(t.gameObject.tag == "Circle")
            {
                Destroy(t.gameObject);
            }
        }
        GameObject flag = GameObject.FindGameObjectWithTag("Flag2");
        flag.transform.position = new Vector3(6.5f, 0f, 0);
        
        
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The !hasFlag guard stops re-entry while carrying from adding a second circle.
        if(coll.tag == "Zone2" && !hasFlag)
        {
            GrabFlag();
            Instantiate(flagPickUpFX, BoardController.CamPos, Quaternion.identity);
        }
        if (coll.tag == "Zone1" && hasFlag)
        {
            DropFlag();
            BoardController.AddScore(1);
            score.text = BoardController.PlayerOneScore.ToString();
            Instantiate(flagReturnFX, BoardController.CamPos, Quaternion.identity);
        }
        if(coll.tag == "Player")
        {
            Die();
            // GetComponent returns null for a Player-tagged collider without PlayerTwoController,
            // and this line then throws after this player's Die has already run.
            coll.GetComponent<PlayerTwoController>().Die();
        }
        if(coll.tag == "PowerUp_Shield")
        {
            powerUpImmunity = true;
            Invoke("RemovePowerUpImmunity", 1.0f);
            RenderImmunity(true);
            Instantiate(powerUpFX, BoardController.CamPos, Quaternion.identity);
            Destroy(coll.gameObject);
        }
        if (coll.tag == "PowerUp_Speed")
        {
            // Each pickup multiplies speed again before its own LowerSpeed is due a second later,
            // so two pickups in that second apply speedMultiplier twice.
            speed *= speedMultiplier;
            Invoke("LowerSpeed", 1.0f);
            Instantiate(powerUpFX, BoardController.CamPos, Quaternion.identity);
            Destroy(coll.gameObject);
        }
        if (coll.tag == "PowerUp_Attack")
        {
            tripleShot += 2;//How many shots can be taken
            Instantiate(powerUpFX, BoardController.CamPos, Quaternion.identity);
            Destroy(coll.gameObject);
        }
    }
}
