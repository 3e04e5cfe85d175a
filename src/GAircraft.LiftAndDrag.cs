/*
 * Computes the aircraft's aerodynamic forces each physics step. Air density comes from altitude,
 * and a downward ray measures the distance to the ground. A first pass runs over plain and labeled
 * surfaces, then a second pass applies each surface's lift plus drag. It finishes by updating the
 * stall ratio and a slowly tracking peak magnitude. Angular velocity is low-pass filtered
 * separately during update.
 */
using UnityEngine;

public partial class GAircraft : MonoBehaviour {

  private void ProcessLiftnDragOfElement2ndPass(GSurface gsurf, LabeledSurfaceDesc gsurfdesc) {
    // Holding Z turns off every aerodynamic force, and each applied force is scaled by
    // globalSimulationScale.
    if (simulationForcesActive && (globalApplyForceVectors) && (!Input.GetKey(KeyCode.Z))) {
      if (gsurf != null) {
        if (simulationForcesActive) {
          rigidbody.AddForceAtPosition((gsurf.drag+gsurf.lift)*globalSimulationScale, gsurf.transform.position );
        }
      } else if (gsurfdesc != null) {
        if (simulationForcesActive) {
          rigidbody.AddForceAtPosition((gsurfdesc.drag+gsurfdesc.lift)*globalSimulationScale, gsurfdesc.gameObject.transform.position);
        }
      } else {
        return;
      }
    }
  }


  private void ProcessLiftnDrag_in_update() {
    if (kineticsFiltersEnabled) {
      // This is an exponential filter; with a filter of 0.2, a last value of 0 and a current value
      // of 10, the result is 2.
      kineticsAngularVelocity_lastValue.x = kineticsAngularVelocity_lastValue.x * (1.0f - kineticsAngularVelocityFilter) + rigidbody.angularVelocity.x * kineticsAngularVelocityFilter;
      kineticsAngularVelocity_lastValue.y = kineticsAngularVelocity_lastValue.y * (1.0f - kineticsAngularVelocityFilter) + rigidbody.angularVelocity.y * kineticsAngularVelocityFilter;
      kineticsAngularVelocity_lastValue.z = kineticsAngularVelocity_lastValue.z * (1.0f - kineticsAngularVelocityFilter) + rigidbody.angularVelocity.z * kineticsAngularVelocityFilter;
      // Rescaling to the limit keeps the vector's direction and only caps its length.
      if (kineticsAngularVelocity_lastValue.magnitude > kineticsAngularVelocityLimit) { kineticsAngularVelocity_lastValue = kineticsAngularVelocity_lastValue * (kineticsAngularVelocityLimit / kineticsAngularVelocity_lastValue.magnitude); }
    }
  }


  private void ProcessLiftnDrag() {
    neg_windspeed = -GWindBasic.windAt(gameObject.transform.position);

    // Density falls exponentially with height: it is 1.196 at zero and 1.196 × 0.00055 at 60000.
    airdensity = (1.196f * Mathf.Pow(0.00055f, (gameObject.transform.position.y+height)/60000.0f));

    kdrag = airdensity * 0.5f * globalDragMultiplier;
    klift = airdensity * 0.5f * globalLiftMultiplier;

    // Determine distance to the ground
    Vector3 cTpoint = gameObject.transform.TransformPoint(center);
    Vector3 cTpointdown = Vector3.down;
    RaycastHit cTpointdownRay_hit;
    // The ray starts below the center by the probe minimum distance. On a miss, yPositionOfGround
    // keeps its previous value.
    if (Physics.Raycast(cTpoint + (cTpointdown * kineticsGroundEffectProbeMinDistance), cTpointdown, out cTpointdownRay_hit, 1.0e9f, kineticsGroundEffectLayermask)) {
      distanceToGround = cTpointdownRay_hit.distance;
      yPositionOfGround = cTpointdownRay_hit.point.y;
    } else {
      distanceToGround = 1.0e9f;
    }
    
    if (GAircraftDropPointVelocity) {
      speed_lastPosition = gameObject.transform.position;
    }

    floor_effect_add = 0.0f;
    floor_effect_ctr = 0.0f;
    total_effect_add = 0.0f;
    total_effect_ctr = 0.0f;

    stalled_surfaces = 0;
    laminar_surfaces = 0;
    analysis_surfaces = 0;
    total_surfaces = 0;

    for (int i = 0; i < surfaces_count; i++) {
      ProcessLiftnDragOfElement(surfaces[i], null);
    }

    for (int i = 0; i < labeled_surfaces_count; i++) {
      ProcessLiftnDragOfElement(null, labeled_surfaces[i]);
    }


    // Forces are applied only after every surface's first pass has run.
    for (int i = 0; i < surfaces_count; i++) {
      ProcessLiftnDragOfElement2ndPass(surfaces[i], null);
    }

    for (int i = 0; i < labeled_surfaces_count; i++) {
      ProcessLiftnDragOfElement2ndPass(null, labeled_surfaces[i]);
    }



    // Returning 0 when no surface was analyzed avoids dividing by zero.
    if (analysis_surfaces > 0) {
      stall = stalled_surfaces / analysis_surfaces;
    } else {
      stall = 0.0f;
    }

    max_magnitude = (max_magnitude * 0.999f) + (max_magnitude_now * 0.001f);


    if (max_magnitude < 0.1f) {
      max_magnitude = 0.1f;
    }
  }
}
